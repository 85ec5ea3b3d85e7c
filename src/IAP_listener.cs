/*
 * Reacts to store results by product id. A successful lock purchase or restore swaps the camera's
 * lock dialogs for the maid_thx child and logs an analytics event. A coin pack adds its coins to
 * the saved gold, refreshes the shop coin display and logs an event. Failures hide the wait child
 * and show a failure child. Dialogs are found by name as children of the main camera, and the
 * coin-pack branches expect wait, buy_success and the shop_data coin path to be there without
 * checking for null.
 */
using UnityEngine;

public class IAP_listener : MonoBehaviour {
	/// <summary>
	/// Any product id other than the seven listed here is ignored.
	/// </summary>
	void OnPurchased(string product_id) {
		if(product_id.Equals("feature.lock")) {
			// The dialogs change only in scenes whose camera has buy_lock; the analytics event is
			// sent either way.
			if(Camera.main.transform.Find("buy_lock") != null) {
				Camera.main.transform.Find("wait").gameObject.SetActive(false);
				Camera.main.transform.Find("cant_buy").gameObject.SetActive(false);
				Camera.main.transform.Find("buy_lock").gameObject.SetActive(false);
				Camera.main.transform.Find("not_buy_yet").gameObject.SetActive(false);
				Camera.main.transform.Find("maid_thx").gameObject.SetActive(true);
			}

			Analytics.getTracker().sendEvent("buy_lock", "buy_lock", string.Empty);
		} else if(product_id.Equals("gold_1000")) {
			Camera.main.transform.Find("wait").gameObject.SetActive(false);
			Camera.main.transform.Find("buy_success").gameObject.SetActive(true);

			// Reads the saved gold and stores it plus the pack amount, so 500 gold becomes 1500
			// here. The shop counter is redrawn afterwards to show the new total.
			int gold = Utils.getGameData().gold;
			Utils.setGameData(-1, gold + 1000);
			Camera.main.transform.Find("shop_data").Find("my_coin").Find("coin").GetComponent<CoinCount>().UpdateCoin();

			Analytics.getTracker().sendEvent("gold", "gold_1000", string.Empty);
		} else if(product_id.Equals("gold_2500")) {
			Camera.main.transform.Find("wait").gameObject.SetActive(false);
			Camera.main.transform.Find("buy_success").gameObject.SetActive(true);

			int gold = Utils.getGameData().gold;
			Utils.setGameData(-1, gold + 2500);
			Camera.main.transform.Find("shop_data").Find("my_coin").Find("coin").GetComponent<CoinCount>().UpdateCoin();

			Analytics.getTracker().sendEvent("gold", "gold_2500", string.Empty);
		} else if(product_id.Equals("gold_7000")) {
			Camera.main.transform.Find("wait").gameObject.SetActive(false);
			Camera.main.transform.Find("buy_success").gameObject.SetActive(true);

			int gold = Utils.getGameData().gold;
			Utils.setGameData(-1, gold + 7000);
			Camera.main.transform.Find("shop_data").Find("my_coin").Find("coin").GetComponent<CoinCount>().UpdateCoin();

			Analytics.getTracker().sendEvent("gold", "gold_7000", string.Empty);
		} else if(product_id.Equals("gold_15000")) {
			Camera.main.transform.Find("wait").gameObject.SetActive(false);
			Camera.main.transform.Find("buy_success").gameObject.SetActive(true);

			int gold = Utils.getGameData().gold;
			Utils.setGameData(-1, gold + 15000);
			Camera.main.transform.Find("shop_data").Find("my_coin").Find("coin").GetComponent<CoinCount>().UpdateCoin();

			Analytics.getTracker().sendEvent("gold", "gold_15000", string.Empty);
		} else if(product_id.Equals("gold_39000")) {
			Camera.main.transform.Find("wait").gameObject.SetActive(false);
			Camera.main.transform.Find("buy_success").gameObject.SetActive(true);

			int gold = Utils.getGameData().gold;
			Utils.setGameData(-1, gold + 39000);
			Camera.main.transform.Find("shop_data").Find("my_coin").Find("coin").GetComponent<CoinCount>().UpdateCoin();

			Analytics.getTracker().sendEvent("gold", "gold_39000", string.Empty);
		} else if(product_id.Equals("gold_80000")) {
			Camera.main.transform.Find("wait").gameObject.SetActive(false);
			Camera.main.transform.Find("buy_success").gameObject.SetActive(true);

			int gold = Utils.getGameData().gold;
			Utils.setGameData(-1, gold + 80000);
			Camera.main.transform.Find("shop_data").Find("my_coin").Find("coin").GetComponent<CoinCount>().UpdateCoin();

			Analytics.getTracker().sendEvent("gold", "gold_80000", string.Empty);
		}
	}

	/// <summary>
	/// A lock failure hides wait and shows cant_buy. Any other failure, known coin pack or not,
	/// hides wait and shows buy_fail if it exists.
	/// </summary>
	void OnPurchaseFailed(string product_id) {
		if(product_id.Equals("feature.lock")) {
			// Runs only when the camera has cant_buy; otherwise a lock failure changes nothing.
			if(Camera.main.transform.Find("cant_buy") != null) {
				Camera.main.transform.Find("wait").gameObject.SetActive(false);
				Camera.main.transform.Find("buy_lock").gameObject.SetActive(false);
				Camera.main.transform.Find("not_buy_yet").gameObject.SetActive(false);
				Camera.main.transform.Find("cant_buy").gameObject.SetActive(true);
			}
		} else if(product_id.Equals("gold_1000") ||
				  product_id.Equals("gold_2500") ||
				  product_id.Equals("gold_7000") ||
				  product_id.Equals("gold_15000") ||
				  product_id.Equals("gold_39000") ||
				  product_id.Equals("gold_80000")) {
			Camera.main.transform.Find("wait").gameObject.SetActive(false);
			// wait is hidden in every case, but buy_fail is shown only if the scene has it.
			if(Camera.main.transform.Find("buy_fail") != null) {
				Camera.main.transform.Find("buy_fail").gameObject.SetActive(true);
			}
		} else {
			Camera.main.transform.Find("wait").gameObject.SetActive(false);
			if(Camera.main.transform.Find("buy_fail") != null) {
				Camera.main.transform.Find("buy_fail").gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// The restored product id is not read. The handler asks the IAP instance whether feature.lock
	/// is now owned, then closes the other dialogs and shows maid_thx if it is, or not_buy_yet if
	/// it is not.
	/// </summary>
	void OnRestored(string product_id) {
		// Nothing changes unless the camera has a buy_lock child.
		if(Camera.main.transform.Find("buy_lock") != null) {
			if(dml.IAP.instance.IsPurchased("feature.lock")) {
				Camera.main.transform.Find("wait").gameObject.SetActive(false);
				Camera.main.transform.Find("cant_buy").gameObject.SetActive(false);
				Camera.main.transform.Find("buy_lock").gameObject.SetActive(false);
				Camera.main.transform.Find("not_buy_yet").gameObject.SetActive(false);
				Camera.main.transform.Find("maid_thx").gameObject.SetActive(true);

				// Only the owned case is logged; a restore that finds no lock sends no event.
				Analytics.getTracker().sendEvent("restore_lock", "restore_lock", string.Empty);
			} else {
				Camera.main.transform.Find("wait").gameObject.SetActive(false);
				Camera.main.transform.Find("cant_buy").gameObject.SetActive(false);
				Camera.main.transform.Find("buy_lock").gameObject.SetActive(false);
				Camera.main.transform.Find("not_buy_yet").gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Works like a failed lock purchase: with cant_buy present, hides wait, buy_lock and
	/// not_buy_yet and shows cant_buy. The product id is not read.
	/// </summary>
	void OnRestoreFailed(string product_id) {
		if(Camera.main.transform.Find("cant_buy") != null) {
			Camera.main.transform.Find("wait").gameObject.SetActive(false);
			Camera.main.transform.Find("buy_lock").gameObject.SetActive(false);
			Camera.main.transform.Find("not_buy_yet").gameObject.SetActive(false);
			Camera.main.transform.Find("cant_buy").gameObject.SetActive(true);
		}
	}
}
