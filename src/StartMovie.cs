/*
 * Shows a hint beside the hovering cursor and, while the mouse is held on this object, plays
 * thisBeamer's VideoPlayer.
 */
using UnityEngine;

public class StartMovie : MonoBehaviour
{
	public GameObject thisBeamer;
	private bool mouseIsDown;
	private bool showI;
	private bool isPlaying;
	
	void OnMouseDown(){
		mouseIsDown = true;
	}
	
	void OnMouseUp(){
		mouseIsDown = false;
	}
	
	void OnMouseOver() {
		showI = true;
	}
	
	void OnMouseExit() {
		showI = false;
	}
	
	void OnGUI(){
		if(showI && !mouseIsDown && !isPlaying)
		{
			// GUI y grows downward, so mouse y is flipped against Screen.height.
			GUI.TextArea(new Rect(Input.mousePosition.x - 20, Screen.height - Input.mousePosition.y - 20 , 100, 20), "click to start");  
		}
		if(mouseIsDown){
			isPlaying = true;
			thisBeamer.GetComponent<UnityEngine.Video.VideoPlayer>().Play();
		}
	}
}
