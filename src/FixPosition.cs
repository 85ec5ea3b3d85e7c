using UnityEngine;

/// <summary>
/// Places this object at a screen anchor (w across, h down) in Start, keeping its z.
/// </summary>
public class FixPosition : MonoBehaviour {
	public enum fix_w {
		LEFT,
		MID,
		RIGHT
	}
	public enum fix_h {
		TOP,
		MID,
		BOTTOM
	}
	// Set by ScoreComponent; the placement does not read it.
	public bool touch;
	public fix_w w;
	public fix_h h;

	void Start () {
		float x = 0;
		if(w == fix_w.MID) {
			x = Screen.width / 2;
		} else if(w == fix_w.RIGHT) {
			x = Screen.width;
		}
		float y = 0;
		if(h == fix_h.TOP) {
			y = Screen.height;
		} else if(h == fix_h.MID) {
			y = Screen.height / 2;
		}
		Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(x, y, 0));
		transform.position = new Vector3(pos.x, pos.y, transform.position.z);
	}
}
