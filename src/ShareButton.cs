/*
 * Clicking passes this button's share type, ROOM or HOUSE, to Utils.LoginForShare.
 */
using UnityEngine;

public class ShareButton : MonoBehaviour {
	public enum ShareType{
		ROOM,
		HOUSE,
	}
	public ShareType type;

	void OnMouseUpAsButton(){
		Utils.LoginForShare(type);
	}
}
