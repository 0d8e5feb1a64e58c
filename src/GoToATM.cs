/*
 * Switches to the ATM camera when a Player-tagged collider enters this trigger, and back to the
 * player camera on R.
 */
using UnityEngine;



	public class GoToATM : MonoBehaviour {
	public Camera playercam;
	public Camera ATMCam;

		// Update is called once per frame
		void Update () {

			// Pressing R undoes the switch.
			if (Input.GetKeyDown("r"))
				{
					playercam.enabled = true;
					ATMCam.enabled = false;
				}
			
		}

		void OnTriggerEnter(Collider other)

		{
			if (other.gameObject.tag == "Player")
				{
				playercam.enabled = false;
				ATMCam.enabled = true;
				}
		}
	}
