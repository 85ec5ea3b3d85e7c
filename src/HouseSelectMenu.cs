/*
 * A list-style house button; a house_idx of 0 makes every handler return at once. Awake sets
 * status 3 and shows the clear child when all rooms, counted from the first, are finished. Start
 * raises a star-gated house to status 1 and shows play on the current house. Pressing tints the
 * sprite yellow, and a tap records the choice and loads RoomSelect, with no lock check here.
 */
using UnityEngine;

public class HouseSelectMenu : MonoBehaviour {
	public int house_idx;
	public GameObject house_unlock;
	private bool press = false;

	// Use this for initialization
	void Awake () {
		if(house_idx == 0) {
			return;
		}

		string house_name = Global.getInst.getGameManager().house_data[house_idx - 1].getName();
		int total = Global.getInst.getGameManager().house_data[house_idx - 1].getRoomCount();
		int clear = 0;
		for(int i = 1 ; i <= total ; i++) {
			if(Global.getInst.getGameManager().getHouseSave(house_idx).getRoomSave(i - 1) != 3) {
				break;
			}
			clear++;
		}

		if(total == clear) {
			if(PlayerPrefs.GetInt(house_name + "_stat", 0) != 3) {
				PlayerPrefs.SetInt(house_name + "_stat", 3);
			}
			transform.Find("clear").gameObject.SetActive(true);
		} else {
			transform.Find("clear").gameObject.SetActive(false);
		}
	}

	// Use this for initialization
	void Start () {
		if(house_idx == 0) {
			return;
		}
		string house_name = Global.getInst.getGameManager().house_data[house_idx - 1].getName();

		// Only a status of 0 becomes 1, as in HouseSelect; 2 and 3 stay.
		if(Global.getInst.getGameManager().house_data[house_idx - 1].getRequireStar() > 0 && Utils.CheckHouseUnlockByHouse(house_idx) && Utils.CheckHouseUnlockByStar(house_idx)) {
			PlayerPrefs.SetInt(house_name + "_stat", 1);
		}

		if(PlayerPrefs.GetInt("curHouse", 1) == house_idx) {
			transform.Find("play").gameObject.SetActive(true);
		} else {
			transform.Find("play").gameObject.SetActive(false);
		}
	}

	public void init() {
		Awake();
		Start();
	}

	void OnMouseDown() {
		if(house_idx == 0) {
			return;
		}
		press = true;
		transform.GetComponent<SpriteRenderer>().color = Color.yellow;
	}

	void OnMouseUp() {
		if(house_idx == 0) {
			return;
		}
		press = false;
		ClearStage();
	}

	void OnMouseExit() {
		if(house_idx == 0) {
			return;
		}
		ClearStage();
	}

	/// <summary>
	/// Re-entering while still held restores the yellow tint; entering without a press resets it to
	/// white.
	/// </summary>
	void OnMouseEnter() {
		if(house_idx == 0) {
			return;
		}
		if(press) {
			transform.GetComponent<SpriteRenderer>().color = Color.yellow;
		} else {
			ClearStage();
		}
	}

	public void ClearStage() {
		transform.GetComponent<SpriteRenderer>().color = Color.white;
	}

	void OnMouseUpAsButton() {
		if(house_idx == 0) {
			return;
		}
		press = false;
		ClearStage();

		Global.getInst.getGameManager().setHouse(house_idx);
		// The house name plus "_1" key is set to 1 the first time the house is opened this way;
		// later taps leave it as it is.
		if(PlayerPrefs.GetInt(Global.getInst.getGameManager().house_data[house_idx - 1].getName() + "_1", 0) == 0) {
			PlayerPrefs.SetInt(Global.getInst.getGameManager().house_data[house_idx - 1].getName() + "_1", 1);
		}
		// Status 1 becomes 2, which on the map shows none of lock, new or clear; 0 and 3 are left
		// unchanged.
		if(PlayerPrefs.GetInt(Global.getInst.getGameManager().house_data[house_idx - 1].getName() + "_stat", 0) == 1) {
			PlayerPrefs.SetInt(Global.getInst.getGameManager().house_data[house_idx - 1].getName() + "_stat", 2);
		}
		Global.getInst.getGameManager().last_house_pos = transform.position;
		Global.getInst.getSceneManager().loadScene("RoomSelect");
	}
}
