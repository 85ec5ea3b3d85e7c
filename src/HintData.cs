using UnityEngine;

/// <summary>
/// A cell's hints: r the links still to draw, w the wrong links, shown on the child "wrong".
/// </summary>
public class HintData : MonoBehaviour {
	public int r;
	public int w;

	public void DrawHint() {
		GetComponent<SpriteRenderer>().sprite = Global.getInst.getGameManager().stage.right_sp[r];
		transform.Find("wrong").GetComponent<SpriteRenderer>().sprite = Global.getInst.getGameManager().stage.wrong_sp[w];
	}
}
