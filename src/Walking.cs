using UnityEngine;
using System.Collections;

[RequireComponent(typeof(CharacterController))]
public class Walking : MonoBehaviour
{
	CharacterController controller;
	
	float heading;
	
	Vector3 targetRotation;
	
	bool WalkAway;
	
	void Awake()
	{
		controller = GetComponent<CharacterController>();
		
		// Set a random rotation on the Y axis.
		heading = Random.Range(0, 360);
		transform.eulerAngles = new Vector3(0, heading, 0);
		
		StartCoroutine(NewHeading());
	}
	
	void Update()
	{
		// Rotate towards the target rotation over time.
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(targetRotation), Time.deltaTime * 4.0f);
		
		// Forward vector relative to the direction the player is facing.
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		
		// Walk speed of 0.9 - slow stroll.
		controller.SimpleMove(forward * 0.9f);
	}
	
	void OnControllerColliderHit(ControllerColliderHit hit){
		// Check if we collided with a non-walkable surface, rotate 90 degrees on Y and continue walking
		
		if(hit.collider.gameObject.tag != "Floor" && !WalkAway)
		{
			// WalkAway allows only one 90 degree turn until NewHeadingRoutine clears it.
			heading += 90;
			if (heading > 360)
			{
				heading = heading - 360;
			}
			
			targetRotation = new Vector3(0, heading, 0);
			
			WalkAway = true;
		}
	}
	
	// New heading is calculated by using heading +/- 45 degrees.
	IEnumerator NewHeading()
	{
		while(true)
		{
			NewHeadingRoutine();
			yield return new WaitForSeconds(4);
		}
	}
	
	void NewHeadingRoutine()
	{
		// Clamping skews choices near the wrap: heading 20 gives 0..65, not -25..65.
		var floor = Mathf.Clamp(heading - 45, 0, 360);
		var ceil  = Mathf.Clamp(heading + 45, 0, 360);
		
		heading = Random.Range(floor, ceil);
		
		targetRotation = new Vector3(0, heading, 0);
		
		WalkAway = false;
	}
}
