/*
 * Clicking this object resets the PinchZoom on the object named main.
 */
using UnityEngine;

public class ResetZoom : MonoBehaviour {
	void OnMouseUpAsButton(){
		GameObject.Find("main").GetComponent<PinchZoom>().ResetPosition();
	}
}
