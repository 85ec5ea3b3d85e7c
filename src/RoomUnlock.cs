/*
 * Confirm button in the room unlock panel: if gold covers the room's coin cost, it deducts the
 * cost, refreshes the coin display, marks the room in PlayerPrefs and the house save, re-inits the
 * room button and hides the panel.
 */
using UnityEngine;

public class RoomUnlock : MonoBehaviour { 
	public GameObject room_unlock;

	void OnMouseUpAsButton(){
		int idx = room_unlock.GetComponent<RoomSelect>().room_idx;
		int cur_gold = Utils.getGameData().gold;
		int require_gold = Global.getInst.getGameManager().house_data[Global.getInst.getGameManager().getHouse()-1].getRoom(idx).coin;
		
		// With too little gold nothing happens and the panel stays open.
		if(cur_gold >= require_gold){
			Utils.setGameData(-1, cur_gold-require_gold);

			Camera.main.transform.Find("main_ui").transform.Find("coin").transform.Find("coin_count").GetComponent<CoinCount>().UpdateCoin();
			PlayerPrefs.SetInt(Global.getInst.getGameManager().house_data[Global.getInst.getGameManager().getHouse()-1].getName() + "_"+idx, 1);
			Global.getInst.getGameManager().getHouseSave(Global.getInst.getGameManager().getHouse()).setRoomSave(idx-1, (byte)HouseSave.HouseObj.UNFINISHED);
			room_unlock.GetComponent<RoomSelect>().init();
			transform.parent.gameObject.SetActive(false);
		}
	}
}
