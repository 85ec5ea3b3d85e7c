using UnityEngine;

/// <summary>
/// A house theme prefab's art, read by RoomLoad. door is indexed by the room save state.
/// </summary>
public class HouseTheme : MonoBehaviour {
	public Sprite wall;
	public Sprite roof;
	public Sprite ground;
	public Sprite cloud;
	public Sprite[] door;
	public Sprite[] room_number;
	public Sprite[] star;
	public Sprite[] star_pass;
}
