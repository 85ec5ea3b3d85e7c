/*
 * Tints the sprite yellow while the mouse holds it and white otherwise; press remembers the hold,
 * so re-entering during it tints yellow again.
 */
using UnityEngine;

public class ButtonOP : MonoBehaviour {
	public bool press = false;

	void OnMouseDown() {
		press = true;
		SetColor(Color.yellow);
	}

	void OnMouseUp() {
		press = false;
		ClearStage();
	}

	void OnMouseExit() {
		ClearStage();
	}

	void OnMouseEnter() {
		if(press) {
			SetColor(Color.yellow);
		} else {
			ClearStage();
		}
	}

	public void ClearStage() {
		SetColor(Color.white);
	}

	// Some buttons are text only, without a SpriteRenderer.
	void SetColor(Color c) {
		if(GetComponent<SpriteRenderer>() != null) {
			GetComponent<SpriteRenderer>().color = c;
		}
	}
}
