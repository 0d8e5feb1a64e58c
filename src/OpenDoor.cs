/*
 * Swings the door toward 90 degrees about Y while a Player-tagged collider is in its trigger, and
 * back to zero after it leaves.
 */
using UnityEngine;

public class OpenDoor : MonoBehaviour
{
	private bool doOpen = false;
	private bool doorOpen = false;
	Quaternion DesiredDoorRotation = new Quaternion();
	
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag == "Player"){
			DesiredDoorRotation = Quaternion.Euler(0, 90, 0);
			doOpen = true;
		}
	}
	
	void OnTriggerExit(Collider other) {
		if(other.gameObject.tag == "Player"){
			DesiredDoorRotation = Quaternion.Euler(0, 0, 0);
			doOpen = false;
		}
	}

	void Update () {
		if(doOpen) {
			transform.localRotation = Quaternion.Slerp(transform.localRotation, DesiredDoorRotation, Time.deltaTime);
			doorOpen = true;
		}
		if(!doOpen && doorOpen){
			transform.localRotation = Quaternion.Slerp(transform.localRotation, DesiredDoorRotation, Time.deltaTime);
			// Tests the quaternion's y component, not an angle; below 0.01 the door counts as shut
			// and stops rotating.
			if(transform.localRotation.y < 0.01f)
			{
				doorOpen = false;
			}
		}
	}
}
