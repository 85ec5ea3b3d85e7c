using UnityEngine;

public class BuyLockButton : MonoBehaviour {

	/// <summary>
	/// Resets the buy button, then shows it only when the store is ready, else the not_ready
	/// placeholder.
	/// </summary>
	public void UpdateBuyLock(){
		transform.Find("buy").GetComponent<ButtonOP>().press = false;
		transform.Find("buy").GetComponent<ButtonOP>().ClearStage();
		if(dml.IAP.instance.IsReady()){
			transform.Find("not_ready").gameObject.SetActive(false);
			transform.Find("buy").gameObject.SetActive(true);
		}else{
			transform.Find("not_ready").gameObject.SetActive(true);
			transform.Find("buy").gameObject.SetActive(false);
		}
	}
}
