using UnityEngine;

public class testScene : MonoBehaviour
{

    public Transform[] startPoitions;
    public GameObject[] cars;
    GameObject temp1, temp2;
    // Use this for initialization
    void Start()
    {
        temp1 = Instantiate(cars[0], startPoitions[0].position, startPoitions[0].rotation);
        temp2 = Instantiate(cars[1], startPoitions[1].position, startPoitions[1].rotation);
        temp1.GetComponent<RCCCarControllerV2>().canControl = true;
        temp1.GetComponent<RCCCarControllerV2>().KillOrStartEngine();
        temp2.GetComponent<RCCCarControllerV2>().canControl = true;
        temp2.GetComponent<RCCCarControllerV2>().KillOrStartEngine();
        GetComponent<RCCCamManager>().enabled = true;
        GetComponent<RCCCamManager>().target = temp1.transform;
        GetComponent<RCCCarCamera>().playerCar = temp1.transform;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
