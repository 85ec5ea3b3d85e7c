/*
 * Drives one house icon on the house map. Awake draws the house picture and name and sets the
 * house status to 3 once all its rooms are finished. Start may raise a star-gated house to status
 * 1, then shows the lock, new or clear child for the status, and a here marker on the current
 * house. A tap opens the unlock panel for a locked house or loads RoomSelect for an open one,
 * unless the camera moved during the press.
 */
using UnityEngine;

public class HouseSelect : MonoBehaviour {
	public int house_idx;
	public GameObject house_unlock;
	private Vector3 camera_pos;
	private bool drag = false;

	// Use this for initialization
	void Awake () {
		transform.GetComponent<SpriteRenderer>().sprite = Global.getInst.getGameManager().house_data[house_idx - 1].getPic();
		transform.Find("name").GetComponent<TextMesh>().text = Global.getInst.getGameManager().house_data[house_idx - 1].getName();

		string house_name = Global.getInst.getGameManager().house_data[house_idx - 1].getName();
		int total = Global.getInst.getGameManager().house_data[house_idx - 1].getRoomCount();
		int clear = 0;
		// Counts finished rooms from the first room and stops at the first unfinished one. So
		// rooms [3,3,1,3] give clear 2, not 3, and total equals clear only when every room is 3.
		for(int i = 1 ; i <= total ; i++) {
			if(Global.getInst.getGameManager().getHouseSave(house_idx).getRoomSave(i - 1) != 3) {
				break;
			}
			clear++;
		}

		if(total == clear && PlayerPrefs.GetInt(house_name + "_stat", 0) != 3) {
			PlayerPrefs.SetInt(house_name + "_stat", 3);
		}
	}

	//Use this for initialization
	void Start () {
		string house_name = Global.getInst.getGameManager().house_data[house_idx - 1].getName();

		// A star-gated house whose house and star conditions both pass is set to status 1 (new).
		// CheckHouseUnlockByStar passes only while the status is 0, so 2 and 3 stay.
		if(Global.getInst.getGameManager().house_data[house_idx - 1].getRequireStar() > 0 && Utils.CheckHouseUnlockByHouse(house_idx) && Utils.CheckHouseUnlockByStar(house_idx)) {
			PlayerPrefs.SetInt(house_name + "_stat", 1);
		}

		if(PlayerPrefs.GetInt(house_name + "_stat", 0) == 0) {
			transform.Find("lock").gameObject.SetActive(true);
			transform.Find("new").gameObject.SetActive(false);
			transform.Find("clear").gameObject.SetActive(false);
		} else if(PlayerPrefs.GetInt(house_name + "_stat", 0) == 1) {
			transform.Find("lock").gameObject.SetActive(false);
			transform.Find("new").gameObject.SetActive(true);
			transform.Find("clear").gameObject.SetActive(false);
		} else if(PlayerPrefs.GetInt(house_name + "_stat", 0) == 2) {
			transform.Find("lock").gameObject.SetActive(false);
			transform.Find("new").gameObject.SetActive(false);
			transform.Find("clear").gameObject.SetActive(false);
		} else {
			transform.Find("lock").gameObject.SetActive(false);
			transform.Find("new").gameObject.SetActive(false);
			transform.Find("clear").gameObject.SetActive(true);
		}

		// The object's name must parse as an integer house number; curHouse defaults to 1 when
		// unset.
		if(PlayerPrefs.GetInt("curHouse", 1) == int.Parse(transform.name)) {
			transform.Find("here").gameObject.SetActive(true);
		} else {
			transform.Find("here").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Reruns both setup steps so the icon can redraw without being recreated.
	/// </summary>
	public void init() {
		Awake();
		Start();
	}

	void OnMouseDown() {
		camera_pos = Camera.main.transform.position;
	}

	void OnMouseDrag() {
		Vector3 last = Camera.main.transform.position;
		// Camera movement of more than 0.05 units on either axis since the press marks the gesture
		// as a drag, so the release is not taken as a tap.
		if(Mathf.Abs(last.y - camera_pos.y) > 0.05f || Mathf.Abs(last.x - camera_pos.x) > 0.05f) {
			drag = true;
		}
		Camera.main.transform.Find("move camera").GetComponent<MoveCamera>().OnMouseDrag();
	}

	void OnMouseUp() {
		drag = false;
	}

	void OnMouseUpAsButton() {
		if(drag) {
			return;
		}
		if(transform.Find("lock").gameObject.activeInHierarchy) {
			// Opens the panel only if it is hidden, and hands it this icon before its init runs.
			if(!house_unlock.gameObject.activeInHierarchy) {
				house_unlock.gameObject.SetActive(true);
				house_unlock.GetComponent<HouseUnlockInfo>().house_unlock = transform.gameObject;
				house_unlock.GetComponent<HouseUnlockInfo>().init();
			}
		} else {
			Global.getInst.getGameManager().setHouse(house_idx);
			Global.getInst.getGameManager().last_house_pos = transform.position;
			Global.getInst.getSceneManager().loadScene("RoomSelect");
		}
	}
}
