/*
 * Shows the shop button when IAP is ready and the not_ready object otherwise; UpdateShop first
 * clears the button's pressed state and can be called again later.
 */
using UnityEngine;

public class ShopButton : MonoBehaviour {
	
	void Start(){
		UpdateShop();
	}

	public void UpdateShop(){
		transform.Find("shop").GetComponent<ButtonOP>().press = false;
		transform.Find("shop").GetComponent<ButtonOP>().ClearStage();
		if(dml.IAP.instance.IsReady()){
			//IAP Ready
			transform.Find("not_ready").gameObject.SetActive(false);
			transform.Find("shop").gameObject.SetActive(true);
		}else{
			//IAP Not
			transform.Find("not_ready").gameObject.SetActive(true);
			transform.Find("shop").gameObject.SetActive(false);
		}
	}
}
