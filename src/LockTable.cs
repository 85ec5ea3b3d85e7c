/*
 * Toggles a lock layer over the current puzzle's mark grid. A tap copies every mark into the lock
 * grid, and a tap when both grids already match clears the lock to 0; either way the game manager
 * redraws the lock. Without the feature.lock purchase this works only in house 1, room 29;
 * anywhere else it opens the buy_lock dialog.
 */
using UnityEngine;

public class LockTable : MonoBehaviour {
	private GameObject[,] m;
	private GameObject[,] l;

	void OnMouseUpAsButton() {
		if(dml.IAP.instance.IsPurchased("feature.lock") || (Global.getInst.getGameManager().getHouse() == 1 &&
														    Global.getInst.getGameManager().getRoom() == 29)) {
			m = Global.getInst.getGameManager().stage.mark;
			l = Global.getInst.getGameManager().stage.m_lock;
			// Both grids are walked over height+2 rows and width+2 columns. The first differing
			// cell triggers a full copy, so a second tap with no new marks finds none and unlocks.
			for(int r = 0 ; r < Global.getInst.getGameManager().data.height + 2 ; r++) {
				for(int c = 0 ; c < Global.getInst.getGameManager().data.width + 2 ; c++) {
					if(l[r, c].GetComponent<MarkData>().data != m[r, c].GetComponent<MarkData>().data) {
						TableLock();
						return;
					}
				}
			}
			TableUnlock();
		} else {
			Camera.main.transform.Find("buy_lock").gameObject.SetActive(true);
			if(Camera.main.transform.Find("buy_lock").GetComponent<BuyLockButton>() != null) {
				Camera.main.transform.Find("buy_lock").GetComponent<BuyLockButton>().UpdateBuyLock();
			}
		}
	}

	void TableLock() {
		for(int r = 0 ; r < Global.getInst.getGameManager().data.height + 2 ; r++) {
			for(int c = 0 ; c < Global.getInst.getGameManager().data.width + 2 ; c++) {
				l[r, c].GetComponent<MarkData>().data = m[r, c].GetComponent<MarkData>().data;
			}
		}
		Global.getInst.getGameManager().drawLock();
	}

	void TableUnlock() {
		for(int r = 0 ; r < Global.getInst.getGameManager().data.height + 2 ; r++) {
			for(int c = 0 ; c < Global.getInst.getGameManager().data.width + 2 ; c++) {
				l[r, c].GetComponent<MarkData>().data = 0;
			}
		}
		Global.getInst.getGameManager().drawLock();
	}
}
