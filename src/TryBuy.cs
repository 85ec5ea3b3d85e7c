/*
 * Click handler for purchase buttons. When the purchase service is ready, it shows the wait
 * overlay and either buys "feature.lock" or restores purchases. Otherwise it replaces both
 * purchase panels with the cannot-buy panel.
 */
using UnityEngine;

public class TryBuy : MonoBehaviour {
	public enum ProductType {
		BUY_LOCK,
		RESTORE
	};
	public ProductType type;

	void OnMouseUpAsButton() {
		if(dml.IAP.instance.IsReady()) {
			Camera.main.transform.Find("wait").gameObject.SetActive(true);
			if(type == ProductType.BUY_LOCK) {
				dml.IAP.instance.Purchase("feature.lock");
			}else if(type == ProductType.RESTORE) {
				dml.IAP.instance.Restore();
			}
		}else {
			Camera.main.transform.Find("buy_lock").gameObject.SetActive(false);
			Camera.main.transform.Find("not_buy_yet").gameObject.SetActive(false);
			Camera.main.transform.Find("cant_buy").gameObject.SetActive(true);
		}
	}
}
