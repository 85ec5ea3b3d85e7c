/*
 * On start, sets this TextMesh to the localized my-gold label, or to the bonus label with per%,
 * shown only when per is positive.
 */
using UnityEngine;

public class ShopBonus : MonoBehaviour {
	public int per;
	public bool my_gold;
//Unity
	
	void Start () {
		if(!my_gold){
			if(per>0){
				transform.GetComponent<TextMesh>().text = "("+_.T(TextDB.TextType.SHOP_BONUS)+per+"%)";
			}
		}else{
			transform.GetComponent<TextMesh>().text = _.T(TextDB.TextType.SHOP_MY_GOLD);
		}
	}
}
