/*
 * Keeps a minimap camera at height 165 above the object tagged Player, copying its rotation; the
 * player is looked up until found.
 */
using UnityEngine;

public class MapFollowCamera : MonoBehaviour {
	Transform playerObj;
	public Camera thisCamera;
	// Use this for initialization
	void Start ()
    {

	}
	
	void LateUpdate ()
    {
		if(!playerObj)
        {
            playerObj = GameObject.FindWithTag("Player").transform;
        }
        else {
       
        transform.position = new Vector3(playerObj.position.x,165, playerObj.position.z);
        transform.rotation = playerObj.rotation;
        }
    }
}
