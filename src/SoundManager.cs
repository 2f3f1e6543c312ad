using UnityEngine;

public class SoundManager : MonoBehaviour {

    void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
