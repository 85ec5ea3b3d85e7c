/*
 * Click handler that points the try button at a restore, then starts an IAP restore behind the
 * wait overlay, or, if IAP isn't ready, swaps buy_lock for the cant_buy panel.
 */
using UnityEngine;

public class Restore : MonoBehaviour {
	public enum RestoreType{
		LOCK,
	}
	public RestoreType type;
	void OnMouseUpAsButton(){
		Camera.main.transform.Find("cant_buy").Find("maid_talk").Find("try").GetComponent<TryBuy>().type = TryBuy.ProductType.RESTORE;
		if(dml.IAP.instance.IsReady()){
			Camera.main.transform.Find("wait").gameObject.SetActive(true);
			dml.IAP.instance.Restore();
		}else{
			Camera.main.transform.Find("buy_lock").gameObject.SetActive(false);
			Camera.main.transform.Find("cant_buy").gameObject.SetActive(true);
		}
	}
}
