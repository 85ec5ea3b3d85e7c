using UnityEngine;

/// <summary>
/// A two-finger pinch scales this object by how far the fingers moved apart since the last frame.
/// </summary>
public class PinchZoom : MonoBehaviour {
	Vector3 start_pos;
	Vector3 start_scale;
	// 0 while no pinch is going on.
	float last_dist = 0;

	void Start () {
		start_pos = transform.position;
		start_scale = transform.localScale;
	}

	void Update () {
		if(Input.touchCount != 2) {
			last_dist = 0;
			return;
		}
		float dist = Vector2.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);
		if(last_dist > 0) {
			transform.localScale = transform.localScale * (dist / last_dist);
		}
		last_dist = dist;
	}

	/// <summary>
	/// Puts back the position and scale of Start.
	/// </summary>
	public void ResetPosition() {
		transform.position = start_pos;
		transform.localScale = start_scale;
	}
}
