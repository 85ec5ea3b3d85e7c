/*
 * Shows a hint price on this object's TextMesh once at Start, using the same per-mode costs as
 * MaidHelp; the ALL price scales with the current level's star value.
 */
using UnityEngine;

public class MaidPrice : MonoBehaviour {
	public MaidHelp.MaidHelpMode mode = MaidHelp.MaidHelpMode.DOOR;
	void Start () {
		if(mode == MaidHelp.MaidHelpMode.DOOR) {
			transform.GetComponent<TextMesh>().text = Const.HINT_DOOR.ToString();
		} else if(mode == MaidHelp.MaidHelpMode.WAY) {
			transform.GetComponent<TextMesh>().text = Const.HINT_WAY.ToString();
		} else if(mode == MaidHelp.MaidHelpMode.ALL) {
			transform.GetComponent<TextMesh>().text = (Const.HINT_ALL_MUL * Global.getInst.getGameManager().data.star).ToString();
		}
	}
}
