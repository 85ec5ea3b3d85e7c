/*
 * Door button for one room on the room-select map. init reads the room number from the GameObject
 * name, shows the door sprite for the room's save state and its star rating, switches to pass
 * markers for state 3, and flags the room stored as curRoom. A tap opens the unlock panel for a
 * locked room (state 0) or otherwise enters MainGame, while camera drags that start on the room
 * are not treated as taps.
 */
using UnityEngine;

public class RoomSelect : MonoBehaviour {
	GameObject room_unlock;
	public int room_idx;

//Unity
	void Start () {
		init();
	}
	
//Public
	public void init(){

		transform.Find("number").GetComponent<SpriteNumber>().Set(this.name);
		// The name must be a plain integer, the 1-based room number, or int.Parse throws.
		room_idx = int.Parse(this.name);

		room_unlock = Camera.main.transform.Find("room_unlock").gameObject;

		Def.RoomData rd = Global.getInst.getGameManager().house_data[Global.getInst.getGameManager().getHouse()-1].getRoom(room_idx);
		// Room saves are 0-based, so room 1 reads slot 0; the value also indexes RoomLoad.door.
		int save_data = Global.getInst.getGameManager().getHouseSave(Global.getInst.getGameManager().getHouse()).getRoomSave(room_idx-1);
		GetComponent<SpriteRenderer>().sprite = Camera.main.GetComponent<RoomLoad>().door[save_data];
		transform.Find("star_count").GetComponent<SpriteRenderer>().sprite = Camera.main.GetComponent<RoomLoad>().star[rd.star-1];
		// State 3 swaps the star and cross markers for their pass versions.
		if(save_data==3){
			transform.Find("star_count").GetComponent<SpriteRenderer>().sprite = Camera.main.GetComponent<RoomLoad>().star_pass[rd.star-1];
			transform.Find("star").gameObject.SetActive(false);
			transform.Find("cross").gameObject.SetActive(false);
			transform.Find("star_pass").gameObject.SetActive(true);
			transform.Find("cross_pass").gameObject.SetActive(true);
		}
		if(PlayerPrefs.GetInt("curRoom", 1) == int.Parse(this.name)){
			transform.Find("here").gameObject.SetActive(true);
		}else{
			transform.Find("here").gameObject.SetActive(false);
		}
	}

	void Update () {
	
	}

//Mouse
	Vector3 camera_pos;
	bool drag;
	void OnMouseDown(){
		camera_pos = Camera.main.transform.position;
	}
	
	void OnMouseDrag(){
		Vector3 cur_pos = Camera.main.transform.position;
		// A camera move of over 0.05 units on either axis since mouse-down counts as a drag, and
		// the release is then ignored.
		if(Mathf.Abs(cur_pos.y-camera_pos.y)>0.05f || Mathf.Abs(cur_pos.x-camera_pos.x)>0.05f){
			drag = true;
		}
		// Forwards the drag to MoveCamera so a drag that starts on a room still reaches it.
		Camera.main.transform.Find("move camera").GetComponent<MoveCamera>().OnMouseDrag();
	}
	
	void OnMouseUp(){
		drag = false;
	}
	
	void OnMouseUpAsButton(){
		if(drag){
			return;
		}
		int save_data = Global.getInst.getGameManager().getHouseSave(Global.getInst.getGameManager().getHouse()).getRoomSave(room_idx-1);
		if(save_data==0){
			// The panel is only set up while hidden, so a second tap can't retarget it; it is told
			// which room to unlock.
			if(!room_unlock.activeInHierarchy){
				room_unlock.SetActive(true);			
				room_unlock.transform.Find("unlock").GetComponent<RoomUnlock>().room_unlock = gameObject;
			}
		}else{
			// The first room entry ever sets tutorial to 4, once.
			if(PlayerPrefs.GetInt("first_play",0)==0){
				PlayerPrefs.SetInt("first_play",1);
				PlayerPrefs.SetInt("tutorial",4);
			}
			// State 1 is moved to 2 when the room is entered.
			if(save_data==1){
				Global.getInst.getGameManager().getHouseSave(Global.getInst.getGameManager().getHouse()).setRoomSave(room_idx-1, 2);
			}
			
			Global.getInst.getGameManager().setRoom(int.Parse(this.name));
			Global.getInst.getSceneManager().loadScene("MainGame");
		}
	}
}
