/*
 * Fades this object's material colour toward a new random light tint every four seconds, starting
 * from the colour set in Start.
 */
using UnityEngine;

public class ChangingCoulor : MonoBehaviour {

	Color curColor = new Color(0f, 0f, 0f);
	Color tarColor = new Color(0f, 0f, 0f);

	// Use this for initialization
	void Start () {
		GetComponent<Renderer>().material.color = new Color (0f, 5f, 1f, 1f);
	}
	
	// Update is called once per frame
	void Update () {

		// Fraction of the current four-second cycle, from 0 up to just under 1; at Time.time 6, 6
		// % 4 = 2 gives 0.5, halfway to the target.
		float transtime = (Time.time % 4.0f) / 4.0f;

		// True during roughly the first 0.2 seconds of each cycle, so the start colour and random
		// target are re-picked on every frame in that window.
		if (transtime < 0.05f) {
			curColor = GetComponent<Renderer>().material.color;
			tarColor = new Color (Random.Range(0.75f, 1f), Random.Range(0.75f, 1f), Random.Range(0.75f, 1f));
		}

		GetComponent<Renderer>().material.color = Color.Lerp(curColor, tarColor, transtime);
	}
}
