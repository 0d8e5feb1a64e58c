/*
 * Plays the attached AudioSource each time a Player-tagged collider enters this object's trigger.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class RingaBell : MonoBehaviour
{
	AudioSource audio;

	void Start()
	{
		audio = GetComponent<AudioSource>();
	}
	
	void OnTriggerEnter (Collider other){
		if (other.gameObject.tag == "Player") {
			audio.Play();
		}
	}
}
