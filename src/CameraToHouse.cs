using UnityEngine;

/// <summary>
/// Moves the camera toward the last house entered, until a drag frees it.
/// </summary>
public class CameraToHouse : MonoBehaviour {
	public float speed = 10f;
	bool free = false;

	void Update () {
		if(free) {
			return;
		}
		Vector3 pos = Camera.main.transform.position;
		Vector3 target = new Vector3(Global.getInst.getGameManager().last_house_pos.x, Global.getInst.getGameManager().last_house_pos.y, pos.z);
		Camera.main.transform.position = Vector3.MoveTowards(pos, target, speed * Time.deltaTime);
	}

	public void FreeCamera() {
		free = true;
	}
}
