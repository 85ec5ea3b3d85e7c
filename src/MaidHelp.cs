/*
 * Gives the player a paid hint on the line puzzle when this button is clicked. The click handler
 * copies the solution bits, the player's marks and the hint bits already shown into local grids.
 * It then checks every edge once through AddList, sorting edges into ones the solution links but
 * the player lacks and ones the player drew but the solution lacks. Depending on mode it reveals
 * one wrong or missing border edge, two wrong or missing edges anywhere, or clears the stage
 * outright. HaveGold gates the whole action and PayGold deducts the price, and both show the shop
 * notice when gold is short.
 */
using UnityEngine;
using System.Collections.Generic;

public class MaidHelp : MonoBehaviour {
	/// <summary>
	/// Chooses both the kind of hint and the price charged for it.
	/// </summary>
	public MaidHelpMode mode = MaidHelpMode.DOOR;

	/// <summary>
	/// Solution link bits per cell, taken from the high bits of the level data (value &gt;&gt; 4),
	/// sized height by width with no border.
	/// </summary>
	public int[,] solve;
	/// <summary>
	/// mark, r_hint and w_hint are padded by one cell on every side, so cell (i, j) lives at [i+1,
	/// j+1] and edges on the outer boundary have a neighbour slot.
	/// </summary>
	public int[,] mark;
	public int[,] r_hint;
	public int[,] w_hint;
	/// <summary>
	/// Edges the solution links that the player has not drawn and no hint shows yet. Rebuilt on
	/// every click.
	/// </summary>
	private List<helpData> solve_path;
	/// <summary>
	/// Edges the player drew that the solution does not link and no wrong-edge hint shows yet.
	/// </summary>
	private List<helpData> wrong_path;
	private int width;
	private int height;

	public enum MaidHelpMode {
		DOOR,
		WAY,
		ALL
	}

	void OnMouseUpAsButton() {
		gameObject.transform.GetComponent<ButtonOP>().press = false;
		gameObject.transform.GetComponent<ButtonOP>().ClearStage();
		solve_path = new List<helpData>();
		wrong_path = new List<helpData>();
		width = Global.getInst.getGameManager().data.width;
		height = Global.getInst.getGameManager().data.height;
		solve = new int[height, width];
		mark = new int[height+2, width+2];
		r_hint = new int[height+2, width+2];
		w_hint = new int[height+2, width+2];
		for(int i=0; i<height; i++) {
			for(int j=0; j<width; j++) {
				solve[i, j] = Global.getInst.getGameManager().data.data[i, j] >> 4;
			}
		}
		// The loop runs from -1 so that the border row and column of marks and hints are copied
		// too.
		for(int i=-1; i<height+1; i++) {
			for(int j=-1; j<width+1; j++) {
				mark[i+1,j+1] = Global.getInst.getGameManager().stage.mark[i+1,j+1].GetComponent<MarkData>().data;
				r_hint[i+1,j+1] = Global.getInst.getGameManager().stage.hint[i+1,j+1].GetComponent<HintData>().r;
				w_hint[i+1,j+1] = Global.getInst.getGameManager().stage.hint[i+1,j+1].GetComponent<HintData>().w;
			}
		}

		// Each cell checks its north and west edge, the last row adds south and the last column
		// adds east, so every edge is checked exactly once. For a 2x2 grid that is 8 + 2 + 2 = 12
		// edges: 3 rows of 2 horizontal edges plus 3 columns of 2 vertical edges.
		for(int i=0; i<height; i++) {
			for(int j=0; j<width; j++) {
				AddList(i, j, Def.MoveDir.NORTH);
				AddList(i, j, Def.MoveDir.WEST);
				if(i == height-1) AddList(i, j, Def.MoveDir.SOUTH);
				if(j == width-1) AddList(i, j, Def.MoveDir.EAST);
			}
		}
		if(HaveGold()) {
			if(mode == MaidHelpMode.DOOR) {
				// Door mode keeps only edges on the outer border: north of row 0, south of the
				// last row, west of column 0 and east of the last column.
				List<helpData> solve_door = new List<helpData>();
				List<helpData> wrong_door = new List<helpData>();
				for(int i=0; i<solve_path.Count; i++) {
					if(solve_path[i].i==0 && solve_path[i].dir==Def.MoveDir.NORTH)
						solve_door.Add(solve_path[i]);
					if(solve_path[i].i==height-1 && solve_path[i].dir==Def.MoveDir.SOUTH)
						solve_door.Add(solve_path[i]);
					if(solve_path[i].j==0 && solve_path[i].dir==Def.MoveDir.WEST)
						solve_door.Add(solve_path[i]);
					if(solve_path[i].j==width-1 && solve_path[i].dir==Def.MoveDir.EAST)
						solve_door.Add(solve_path[i]);
				}
				for(int i=0; i<wrong_path.Count; i++) {
					if(wrong_path[i].i==0 && wrong_path[i].dir==Def.MoveDir.NORTH)
						wrong_door.Add(wrong_path[i]);
					if(wrong_path[i].i==height-1 && wrong_path[i].dir==Def.MoveDir.SOUTH)
						wrong_door.Add(wrong_path[i]);
					if(wrong_path[i].j==0 && wrong_path[i].dir==Def.MoveDir.WEST)
						wrong_door.Add(wrong_path[i]);
					if(wrong_path[i].j==width-1 && wrong_path[i].dir==Def.MoveDir.EAST)
						wrong_door.Add(wrong_path[i]);
				}
				// Wrong edges take priority, so a missing edge is hinted only when no wrong border
				// edge exists. When neither kind exists, no gold is paid and notice_help1 is shown
				// instead.
				if(wrong_door.Count == 0) {
					if(solve_door.Count >0) doHint(solve_door, 0, irandom(solve_door, 1));
					else {
						Global.getInst.getGameManager().maid_help.SetActive(false);
						Global.getInst.getGameManager().maid_notice.transform.Find("coin").Find("coin_count").GetComponent<CoinCount>().UpdateCoin();
						Global.getInst.getGameManager().maid_notice.SetActive(true);
						Global.getInst.getGameManager().maid_notice.transform.Find("maid_talk").Find("shop").gameObject.SetActive(false);
						Global.getInst.getGameManager().maid_notice.transform.Find("maid_talk").Find("close_shop").gameObject.SetActive(false);
						Global.getInst.getGameManager().maid_notice.transform.Find("maid_talk").Find("notice_help3").gameObject.SetActive(false);
						Global.getInst.getGameManager().maid_notice.transform.Find("maid_talk").Find("notice_help2").gameObject.SetActive(false);
						Global.getInst.getGameManager().maid_notice.transform.Find("maid_talk").Find("notice_help1").gameObject.SetActive(true);
						Global.getInst.getGameManager().maid_notice.transform.Find("maid_talk").Find("close").gameObject.SetActive(true);
					}
				}
				else doHint(wrong_door, 1, irandom(wrong_door, 1));
			} else if(mode == MaidHelpMode.WAY) {
				// Way mode uses edges anywhere and reveals two of them, or one if only one exists.
				// With nothing to hint it shows notice_help2 without paying.
				if(wrong_path.Count == 0) {
					if(solve_path.Count >0) doHint(solve_path, 0, irandom(solve_path, 2));
					else {
						Global.getInst.getGameManager().maid_help.SetActive(false);
						Global.getInst.getGameManager().maid_notice.transform.Find("coin").Find("coin_count").GetComponent<CoinCount>().UpdateCoin();
						Global.getInst.getGameManager().maid_notice.SetActive(true);
						Global.getInst.getGameManager().maid_notice.transform.Find("maid_talk").Find("shop").gameObject.SetActive(false);
						Global.getInst.getGameManager().maid_notice.transform.Find("maid_talk").Find("close_shop").gameObject.SetActive(false);
						Global.getInst.getGameManager().maid_notice.transform.Find("maid_talk").Find("notice_help3").gameObject.SetActive(false);
						Global.getInst.getGameManager().maid_notice.transform.Find("maid_talk").Find("notice_help2").gameObject.SetActive(true);
						Global.getInst.getGameManager().maid_notice.transform.Find("maid_talk").Find("notice_help1").gameObject.SetActive(false);
						Global.getInst.getGameManager().maid_notice.transform.Find("maid_talk").Find("close").gameObject.SetActive(true);
					}
				}
				else doHint(wrong_path, 1, irandom(wrong_path, 2));
			}else if(mode == MaidHelpMode.ALL) {
				// Full solve pays the star-scaled price and marks the stage cleared instead of
				// revealing edges.
				PayGold();
				Global.getInst.getGameManager().stage.stage_clear = true;
				Camera.main.transform.Find("maid_run").gameObject.SetActive(true);
			}
			// These lines run after every mode once HaveGold has passed, including the no-hint
			// notice branches. drawHint is called after the HintData bits have been updated.
			Global.getInst.getGameManager().maid_help.SetActive(false);
			Global.getInst.getGameManager().main_ui.SetActive(true);
			Global.getInst.getGameManager().drawHint();
		}
	}

	/// <summary>
	/// Charges first, then sets each chosen edge's bit on both cells that share it: in r for mode 0
	/// (missing correct edge), in w otherwise (wrong edge). The bits are 1 north, 2 west, 4 east
	/// and 8 south. Example: a north edge of cell (0, 3) sets bit 1 at [1, 4] and bit 8 at border
	/// slot [0, 4]. The mode parameter hides the class field.
	/// </summary>
	private void doHint(List<helpData> l, int mode, int[] r) {
		PayGold();
		for(int i=0; i<r.Length; i++) {
			if(mode == 0) {
				if(l[r[i]].dir == Def.MoveDir.NORTH) {
					Global.getInst.getGameManager().stage.hint[l[r[i]].i+1, l[r[i]].j+1].GetComponent<HintData>().r|=1;
					Global.getInst.getGameManager().stage.hint[l[r[i]].i+0, l[r[i]].j+1].GetComponent<HintData>().r|=8;
				}
				else if(l[r[i]].dir == Def.MoveDir.SOUTH) {
					Global.getInst.getGameManager().stage.hint[l[r[i]].i+1, l[r[i]].j+1].GetComponent<HintData>().r|=8;
					Global.getInst.getGameManager().stage.hint[l[r[i]].i+2, l[r[i]].j+1].GetComponent<HintData>().r|=1;
				}
				else if(l[r[i]].dir == Def.MoveDir.WEST) {
					Global.getInst.getGameManager().stage.hint[l[r[i]].i+1, l[r[i]].j+1].GetComponent<HintData>().r|=2;
					Global.getInst.getGameManager().stage.hint[l[r[i]].i+1, l[r[i]].j+0].GetComponent<HintData>().r|=4;
				}
				else if(l[r[i]].dir == Def.MoveDir.EAST) {
					Global.getInst.getGameManager().stage.hint[l[r[i]].i+1, l[r[i]].j+1].GetComponent<HintData>().r|=4;
					Global.getInst.getGameManager().stage.hint[l[r[i]].i+1, l[r[i]].j+2].GetComponent<HintData>().r|=2;
				}
			} else {
				if(l[r[i]].dir == Def.MoveDir.NORTH) {
					Global.getInst.getGameManager().stage.hint[l[r[i]].i+1, l[r[i]].j+1].GetComponent<HintData>().w|=1;
					Global.getInst.getGameManager().stage.hint[l[r[i]].i+0, l[r[i]].j+1].GetComponent<HintData>().w|=8;
				}
				else if(l[r[i]].dir == Def.MoveDir.SOUTH) {
					Global.getInst.getGameManager().stage.hint[l[r[i]].i+1, l[r[i]].j+1].GetComponent<HintData>().w|=8;
					Global.getInst.getGameManager().stage.hint[l[r[i]].i+2, l[r[i]].j+1].GetComponent<HintData>().w|=1;
				}
				else if(l[r[i]].dir == Def.MoveDir.WEST) {
					Global.getInst.getGameManager().stage.hint[l[r[i]].i+1, l[r[i]].j+1].GetComponent<HintData>().w|=2;
					Global.getInst.getGameManager().stage.hint[l[r[i]].i+1, l[r[i]].j+0].GetComponent<HintData>().w|=4;
				}
				else if(l[r[i]].dir == Def.MoveDir.EAST) {
					Global.getInst.getGameManager().stage.hint[l[r[i]].i+1, l[r[i]].j+1].GetComponent<HintData>().w|=4;
					Global.getInst.getGameManager().stage.hint[l[r[i]].i+1, l[r[i]].j+2].GetComponent<HintData>().w|=2;
				}
			}
		}
	}

	/// <summary>
	/// True when no correct-edge hint covers dir, the solution links dir and the player's mark does
	/// not, as Utils.checkLink reports each bit.
	/// </summary>
	private bool solveNotDraw(int s, int m, int h, Def.MoveDir dir) {
		return !Utils.checkLink(h, dir) && Utils.checkLink(s, dir) && !Utils.checkLink(m, dir);
	}

	/// <summary>
	/// True when no wrong-edge hint covers dir, the solution lacks dir and the player's mark has
	/// it.
	/// </summary>
	private bool wrongDraw(int s, int m, int h, Def.MoveDir dir) {
		return !Utils.checkLink(h, dir) && !Utils.checkLink(s, dir) && Utils.checkLink(m, dir);
	}

	/// <summary>
	/// solve is unpadded and is read at [i, j], while the padded grids use [i+1, j+1]. An edge goes
	/// into at most one list, and the missing-edge test runs first.
	/// </summary>
	private void AddList(int i, int j, Def.MoveDir dir) {
		if(solveNotDraw(solve[i, j], mark[i+1, j+1], r_hint[i+1, j+1], dir)) {
			helpData tmp = new helpData();
			tmp.i = i;
			tmp.j = j;
			tmp.dir = dir;
			solve_path.Add(tmp);
		} else if(wrongDraw(solve[i, j], mark[i+1, j+1], w_hint[i+1, j+1], dir)) {
			helpData tmp = new helpData();
			tmp.i = i;
			tmp.j = j;
			tmp.dir = dir;
			wrong_path.Add(tmp);
		}
	}

	/// <summary>
	/// Returns up to num distinct indices into l by drawing from a pool and removing each pick.
	/// With 5 entries and num 2, the first draw is from 0 to 4 and the second from the 4 that
	/// remain. num is clamped to l.Count, so an empty list yields an empty array.
	/// </summary>
	private int[] irandom(List<helpData> l, int num) {
		List<int> tmp = new List<int>();
		for (int i = 0; i < l.Count; i++) {
			tmp.Add(i);
		}
		if(num > l.Count) num = l.Count;
		int[] r= new int[num];
		for (int i = 0; i < num; i++) {
			int index = Random.Range(0, tmp.Count);
			r[i] = tmp[index];
			tmp.RemoveAt(index);
		}
		return r;
	}

	/// <summary>
	/// One edge: the cell at row i and column j, and the side of that cell.
	/// </summary>
	private class helpData {
		public int i;
		public int j;
		public Def.MoveDir dir;
	}

	/// <summary>
	/// House 1, room 30 is free and nothing is deducted. Otherwise the mode's price is subtracted
	/// if gold covers it, with ALL costing HINT_ALL_MUL times the level's star value. If gold does
	/// not cover it, the shop notice is opened instead.
	/// </summary>
	private void PayGold() {
		if(Global.getInst.getGameManager().getHouse() == 1 && Global.getInst.getGameManager().getRoom() == 30) return;

		int gold = Utils.getGameData().gold;
		if(mode == MaidHelpMode.DOOR) {
			if(gold >= Const.HINT_DOOR) {
				Utils.setGameData(-1, gold - Const.HINT_DOOR);
				return;
			}
		} else if(mode == MaidHelpMode.WAY) {
			if(gold >= Const.HINT_WAY) {
				Utils.setGameData(-1, gold - Const.HINT_WAY);
				return;
			}
		} else if(mode == MaidHelpMode.ALL) {
			if(gold >= Const.HINT_ALL_MUL * Global.getInst.getGameManager().data.star) {
				Utils.setGameData(-1, gold - Const.HINT_ALL_MUL * Global.getInst.getGameManager().data.star);
				return;
			}
		}
		Global.getInst.getGameManager().maid_notice.transform.Find("coin").Find("coin_count").GetComponent<CoinCount>().UpdateCoin();
		Global.getInst.getGameManager().maid_help.SetActive(false);
		Global.getInst.getGameManager().maid_notice.SetActive(true);
		Global.getInst.getGameManager().maid_notice.transform.Find("maid_talk").Find("shop").gameObject.SetActive(true);
		Global.getInst.getGameManager().maid_notice.transform.Find("maid_talk").Find("close_shop").gameObject.SetActive(true);
		Global.getInst.getGameManager().maid_notice.transform.Find("maid_talk").Find("notice_help3").gameObject.SetActive(true);
		Global.getInst.getGameManager().maid_notice.transform.Find("maid_talk").Find("notice_help2").gameObject.SetActive(false);
		Global.getInst.getGameManager().maid_notice.transform.Find("maid_talk").Find("notice_help1").gameObject.SetActive(false);
		Global.getInst.getGameManager().maid_notice.transform.Find("maid_talk").Find("close").gameObject.SetActive(false);
		// UpdateShop is called only when the shop has a ShopButton.
		if(Global.getInst.getGameManager().maid_notice.transform.Find("maid_talk").Find("shop").GetComponent<ShopButton>() != null)
			Global.getInst.getGameManager().maid_notice.transform.Find("maid_talk").Find("shop").GetComponent<ShopButton>().UpdateShop();
	}

	/// <summary>
	/// Runs the same price check as PayGold without deducting. When gold is short it opens the shop
	/// notice with notice_help3 and returns false, which ends the click.
	/// </summary>
	private bool HaveGold() {
		if(Global.getInst.getGameManager().getHouse() == 1 && Global.getInst.getGameManager().getRoom() == 30) return true;

		int gold = Utils.getGameData().gold;
		if(mode == MaidHelpMode.DOOR) {
			if(gold >= Const.HINT_DOOR) return true;
		} else if(mode == MaidHelpMode.WAY) {
			if(gold >= Const.HINT_WAY) return true;
		} else if(mode == MaidHelpMode.ALL) {
			if(gold >= Const.HINT_ALL_MUL * Global.getInst.getGameManager().data.star) return true;
		}
		Global.getInst.getGameManager().maid_notice.transform.Find("coin").Find("coin_count").GetComponent<CoinCount>().UpdateCoin();
		Global.getInst.getGameManager().maid_help.SetActive(false);
		Global.getInst.getGameManager().maid_notice.SetActive(true);
		Global.getInst.getGameManager().maid_notice.transform.Find("maid_talk").Find("shop").gameObject.SetActive(true);
		Global.getInst.getGameManager().maid_notice.transform.Find("maid_talk").Find("close_shop").gameObject.SetActive(true);
		Global.getInst.getGameManager().maid_notice.transform.Find("maid_talk").Find("notice_help3").gameObject.SetActive(true);
		Global.getInst.getGameManager().maid_notice.transform.Find("maid_talk").Find("notice_help2").gameObject.SetActive(false);
		Global.getInst.getGameManager().maid_notice.transform.Find("maid_talk").Find("notice_help1").gameObject.SetActive(false);
		Global.getInst.getGameManager().maid_notice.transform.Find("maid_talk").Find("close").gameObject.SetActive(false);
		return false;
	}
}
