using UnityEngine;

/// <summary>
/// Writes the string from Utils.GetRoomNumber into this object's TextMesh on start.
/// </summary>
public class HouseAndRoom : MonoBehaviour {
	// Use this for initialization
	void Start () {
		transform.GetComponent<TextMesh>().text = Utils.GetRoomNumber();
	}
}
