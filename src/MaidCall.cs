/*
 * Opens the maid help panel from a button. It resets the button's pressed look, refreshes the
 * panel's coin count before showing it, and hides the main UI.
 */
using UnityEngine;

public class MaidCall : MonoBehaviour {
	void OnMouseUpAsButton() {
		transform.GetComponent<ButtonOP>().press = false;
		transform.GetComponent<ButtonOP>().ClearStage();

		Global.getInst.getGameManager().maid_help.transform.Find("coin").Find("coin_count").GetComponent<CoinCount>().UpdateCoin();
		Global.getInst.getGameManager().maid_help.SetActive(true);
		Global.getInst.getGameManager().main_ui.SetActive(false);
	}
}
