using UnityEngine;

public class Waypoint : MonoBehaviour {

	void OnTriggerEnter (Collider other)
	{
		if (other.GetComponent<AIControll> ()) {
			other.GetComponent<AIControll> ().SetWaypoints (gameObject, transform.GetSiblingIndex ());
		} else if (other.GetComponent<playerSetupControlls> ()) {
			other.GetComponent<playerSetupControlls> ().SetWaypoints (gameObject, transform.GetSiblingIndex ());
		}
	}
}
