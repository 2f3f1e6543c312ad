/*
 * Spawns two cars at the first two start points, enables control and calls KillOrStartEngine on
 * each, then sets the first car as the target of this object's camera manager and car camera.
 */
using UnityEngine;

public class testScene : MonoBehaviour
{

    public Transform[] startPoitions;
    public GameObject[] cars;
    GameObject firstCar, secondCar;
    // Use this for initialization
    void Start()
    {
        firstCar = Instantiate(cars[0], startPoitions[0].position, startPoitions[0].rotation);
        secondCar = Instantiate(cars[1], startPoitions[1].position, startPoitions[1].rotation);
        firstCar.GetComponent<RCCCarControllerV2>().canControl = true;
        firstCar.GetComponent<RCCCarControllerV2>().KillOrStartEngine();
        secondCar.GetComponent<RCCCarControllerV2>().canControl = true;
        secondCar.GetComponent<RCCCarControllerV2>().KillOrStartEngine();
        GetComponent<RCCCamManager>().enabled = true;
        GetComponent<RCCCamManager>().target = firstCar.transform;
        GetComponent<RCCCarCamera>().playerCar = firstCar.transform;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
