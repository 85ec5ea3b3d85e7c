using UnityEngine;

/// <summary>
/// The committed links of a cell; the lock grid uses the same component.
/// </summary>
public class MarkData : MonoBehaviour {
	public int data;

	public void DrawMark() {
		GetComponent<SpriteRenderer>().sprite = Global.getInst.getGameManager().stage.mark_sp[data];
	}

	public void DrawLock() {
		GetComponent<SpriteRenderer>().sprite = Global.getInst.getGameManager().stage.lock_sp[data];
	}
}
