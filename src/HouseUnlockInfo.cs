using UnityEngine;

/// <summary>
/// The unlock dialog of a locked house on the map.
/// </summary>
public class HouseUnlockInfo : MonoBehaviour {
	public GameObject house_unlock;

	/// <summary>
	/// Writes the name and required stars of the house tile in house_unlock.
	/// </summary>
	public void init() {
		int house_idx = house_unlock.GetComponent<HouseSelect>().house_idx;
		transform.Find("name").GetComponent<TextMesh>().text = Global.getInst.getGameManager().house_data[house_idx - 1].getName();
		transform.Find("star").GetComponent<TextMesh>().text = Global.getInst.getGameManager().house_data[house_idx - 1].getRequireStar().ToString();
	}
}
