/*
 * Closes the maid panel and every dialog tied to it, then brings back the main UI. When open_rate
 * is set and the current place is house 1, room 30, it shows the rate panel with its android child
 * instead.
 */
using UnityEngine;

public class MaidClose : MonoBehaviour {
	public bool open_rate = false;

	void OnMouseUpAsButton() {
		transform.GetComponent<ButtonOP>().press = false;
		transform.GetComponent<ButtonOP>().ClearStage();
		CloseMaidUI(open_rate);
	}

	/// <summary>
	/// Static, so other code can close the panels without a MaidClose object; the flag only matters
	/// in house 1, room 30.
	/// </summary>
	public static void CloseMaidUI(bool open_rate) {
		//object
		Global.getInst.getGameManager().maid_help.SetActive(false);
		Global.getInst.getGameManager().maid_notice.SetActive(false);
		Global.getInst.getGameManager().buy_lock.SetActive(false);
		Global.getInst.getGameManager().not_buy_yet.SetActive(false);
		Global.getInst.getGameManager().cant_buy.SetActive(false);
		Global.getInst.getGameManager().maid_thx.SetActive(false);
		Global.getInst.getGameManager().rate.SetActive(false);
		Global.getInst.getGameManager().share.SetActive(false);

		//see rate
		if(!open_rate) {
			Global.getInst.getGameManager().main_ui.SetActive(true);
		} else {
			if(Global.getInst.getGameManager().getHouse() == 1 && Global.getInst.getGameManager().getRoom() == 30) {
				Global.getInst.getGameManager().rate.SetActive(true);
				Global.getInst.getGameManager().rate.transform.Find("maid_talk").Find("android").gameObject.SetActive(true);
			} else {
				Global.getInst.getGameManager().main_ui.SetActive(true);
			}
		}
	}
}
