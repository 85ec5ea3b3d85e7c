/*
 * Runs one puzzle room: it tracks which house and room are current, keeps a drag path of grid
 * cells, and turns that path into links between cells, then checks the result against the room's
 * solution. Input code feeds cells through addListDrag and removeAtListDrag, which keep the
 * temporary draw bits on each DrawData and the highlight tiles in step; SetLink then commits the
 * path to the stage's mark and hint grids. drawMark redraws the board and ends in CheckEndGame,
 * and EndGame records the clear in the HouseSave cache, in PlayerPrefs and on Facebook. StartGame
 * must run after setHouse and setRoom, because it reads house_data with those indices.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameManager  {
	/// <summary>
	/// Cells of the current drag, in the order they were entered; each one must carry a DrawData
	/// component, and adjacent entries are what DrawLine and RemoveLink link.
	/// </summary>
	public List<GameObject> list_drag;
	/// <summary>
	/// A path length at which the drag switches between drawing and erasing; 0 means no switch
	/// point is set.
	/// </summary>
	public int drag_change = 0;
	/// <summary>
	/// Sized once, when this object is built, to the full screen width and nine tenths of its
	/// height, so a 1280-pixel-high screen gives 1152 rows.
	/// </summary>
	public Texture2D share_img = new Texture2D(Screen.width, Screen.height*9/10);

	int house;
	int room;
	/// <summary>
	/// Layout of the current room; its width and height bound every grid loop below, and those
	/// grids carry one extra cell of border on each side.
	/// </summary>
	public Def.RoomData data;
	/// <summary>
	/// Indexed by house number minus one, so house 1 is element 0.
	/// </summary>
	public List<HouseInterface> house_data;
	/// <summary>
	/// True while a drag adds links and false while it removes them; DrawLine, RemoveLink and
	/// SetLink each branch on it.
	/// </summary>
	public bool draw_mode;

	public GameObject draw_line;
	GameObject result;

	public GameObject maid_help;
	public GameObject main_ui;
	public GameObject maid_notice;
	public GameObject buy_lock;
	public GameObject cant_buy;
	public GameObject maid_thx;
	public GameObject not_buy_yet;

	public GameObject score;
	public GameObject rate;
	public GameObject share;
	public MakeStage stage;
	public Vector3 last_house_pos;

	public int high_star = 0;

	/// <summary>
	/// Holds the save for one house at a time; asking for another house replaces it.
	/// </summary>
	HouseSave hs_cache;

	/// <summary>
	/// Returns the cached save when the id matches, and otherwise builds a new HouseSave for that
	/// id and keeps it in place of the old one.
	/// </summary>
	public HouseSave getHouseSave(int id){
		if(hs_cache != null && hs_cache.getHouseID() == id){
			return hs_cache;
		}
		hs_cache = new HouseSave(id);
		return hs_cache;
	}

	public int getHouse(){
		return house;
	}

	public int getRoom(){
		return room;
	}

	/// <summary>
	/// Loads the house save first so that EndGame finds hs_cache pointing at this house.
	/// </summary>
	public void setHouse(int h){
		getHouseSave(h);
		house = h;
		// Moving to a different house from the stored one (which defaults to 1) sends the stored
		// room back to 1; choosing the same house keeps the room.
		if(PlayerPrefs.GetInt("curHouse", 1) != h){
			PlayerPrefs.SetInt("curRoom", 1);
		}
		PlayerPrefs.SetInt("curHouse", h);
	}

	public void setRoom(int r){
		room = r;
		PlayerPrefs.SetInt("curRoom", r);
	}

	public GameObject facebook;

	public void init()
	{
		house_data = new List<HouseInterface>();
		facebook = GameObject.Find("facebook");
	}

	/// <summary>
	/// Needs house_data filled and house and room already set, since the room layout is looked up
	/// from them before the drag state is reset.
	/// </summary>
	public void StartGame()
	{
		end_game = false;

		// GameObject.Find only returns active objects, so these panels must still be active in the
		// scene when this runs; each is hidden right after it is found.
		draw_line = GameObject.Find("line");
		result = GameObject.Find("result");
		result.gameObject.SetActive(false);
		rate = GameObject.Find("rate");
		rate.gameObject.SetActive(false);
		share = GameObject.Find("share");
		share.gameObject.SetActive(false);
		score = GameObject.Find("score");
		score.gameObject.SetActive(false);
		maid_help = GameObject.Find("maid_help");
		maid_help.gameObject.SetActive(false);
		maid_notice = GameObject.Find("maid_notice");
		maid_notice.gameObject.SetActive(false);
		buy_lock = GameObject.Find("buy_lock");
		buy_lock.gameObject.SetActive(false);
		not_buy_yet = GameObject.Find("not_buy_yet");
		not_buy_yet.gameObject.SetActive(false);
		cant_buy = GameObject.Find("cant_buy");
		cant_buy.gameObject.SetActive(false);
		maid_thx = GameObject.Find("maid_thx");
		maid_thx.gameObject.SetActive(false);
		main_ui = GameObject.Find("main_ui");
		stage = GameObject.Find("main").GetComponent<MakeStage>();
		// The house number is one-based in the list, while the room number goes to getRoom as it
		// is.
		data = house_data[house-1].getRoom(room);

		list_drag = new List<GameObject>();
		draw_mode = true;

		// In house 1, rooms 2, 3, 6, 29 and 30 put the camera's Tutorial into its PLAY stage.
		if(house == 1){
			if(room == 2 || room == 3 || room == 6 || room == 29 || room == 30){
				Camera.main.transform.GetComponent<Tutorial>().stage = Tutorial.TutorialStage.PLAY;
			}
		}
	}

	public bool end_game = false;

	/// <summary>
	/// Appends a cell and redraws the whole path. The duplicate check starts at index 1, so only
	/// the first cell can be added a second time.
	/// </summary>
	public void addListDrag(GameObject obj)
	{
		// check old same id obj
		for (int i = 1; i < list_drag.Count; ++i)
			if (obj == list_drag[i])
				return;

		// Restores drawing once the path regrows to the switch point: with drag_change 3 and three
		// cells already held, adding a fourth sets draw_mode to true.
		if(drag_change != 0 && list_drag.Count == drag_change)
			draw_mode = true;

		list_drag.Add(obj);
		DrawLine();
	}

	/// <summary>
	/// Drops the cell at idx; idx must be at least 1, because RemoveLink reads the cell before it.
	/// </summary>
	public void removeAtListDrag(int idx)
	{
		// Counts are taken before the removal: with drag_change 3 and four cells, shrinking to
		// three turns erasing on, and shrinking below three clears the switch point.
		if (drag_change != 0 
		    && (list_drag.Count-1) == drag_change) {
			draw_mode = false;
		} 
		else 
		if(drag_change != 0
		   && (list_drag.Count-1) < drag_change) {
			drag_change = 0;
		}

		// Runs before RemoveAt, since it needs both list[idx-1] and list[idx] to undo their link.
		RemoveLink(idx);

		list_drag.RemoveAt(idx);
		DrawLine();
	}

	/// <summary>
	/// Zeroes every cell's draw bits and redraws each one before the list is emptied; the closing
	/// DrawLine then has nothing to walk.
	/// </summary>
	public void clearListDrag()
	{
		drag_change = 0;
		for (int i = 0; i < list_drag.Count; ++i) {
			list_drag[i].GetComponent<DrawData>().draw = 0;
			list_drag[i].GetComponent<DrawData>().DrawLine();
		}

		list_drag.Clear();
		DrawLine();
	}

	/// <summary>
	/// Walks the whole path on every call, linking each cell to the one before it and moving the
	/// highlight to the last cell.
	/// </summary>
	public void DrawLine()
	{
		for (int i = 0; i < list_drag.Count; ++i) {
			if(i > 0 && list_drag.Count > 1) {
				GameObject s_obj = list_drag[i-1];
				GameObject s_obj2 = list_drag[i];

				// x is the column step and y the row step with its sign flipped, so x 1 means east
				// and y 1 means the second cell is one row up (north).
				float x = s_obj2.GetComponent<DrawData>().j - s_obj.GetComponent<DrawData>().j;
				float y = s_obj.GetComponent<DrawData>().i - s_obj2.GetComponent<DrawData>().i;

				// The column test runs first, and cells that are not one step apart on either axis
				// get no link.
				if(x == 1) {
					// Bits are added only when neither cell is full by Utils.moveFull; OR-ing the
					// same bits again on later passes changes nothing.
					if(!Utils.moveFull(s_obj.GetComponent<DrawData>().draw)
					   &&!Utils.moveFull(s_obj2.GetComponent<DrawData>().draw)){
						s_obj.GetComponent<DrawData>().draw |= (int)Def.MoveDir.EAST;
						s_obj2.GetComponent<DrawData>().draw |= (int)Def.MoveDir.WEST;
					}
					// Draw mode paints both cells with DrawLine; erase mode paints them with
					// DrawDel.
					if(draw_mode) {
						s_obj.GetComponent<DrawData>().DrawLine();
						s_obj2.GetComponent<DrawData>().DrawLine();
					} else {
						s_obj.GetComponent<DrawData>().DrawDel();
						s_obj2.GetComponent<DrawData>().DrawDel();
					}
				} else 
				if(x == -1) {
					if(!Utils.moveFull(s_obj.GetComponent<DrawData>().draw)
					   && !Utils.moveFull(s_obj2.GetComponent<DrawData>().draw)){
						s_obj.GetComponent<DrawData>().draw |= (int)Def.MoveDir.WEST;
						s_obj2.GetComponent<DrawData>().draw |= (int)Def.MoveDir.EAST;
					}
					if(draw_mode){
						s_obj.GetComponent<DrawData>().DrawLine();
						s_obj2.GetComponent<DrawData>().DrawLine();
					} else {
						s_obj.GetComponent<DrawData>().DrawDel();
						s_obj2.GetComponent<DrawData>().DrawDel();
					}
				} else 
				if(y == 1) {
					if(!Utils.moveFull(s_obj.GetComponent<DrawData>().draw)
					   && !Utils.moveFull(s_obj2.GetComponent<DrawData>().draw)){
						s_obj.GetComponent<DrawData>().draw |= (int)Def.MoveDir.NORTH;
						s_obj2.GetComponent<DrawData>().draw |= (int)Def.MoveDir.SOUTH;
					}
					if(draw_mode){
						s_obj.GetComponent<DrawData>().DrawLine();
						s_obj2.GetComponent<DrawData>().DrawLine();
					} else {
						s_obj.GetComponent<DrawData>().DrawDel();
						s_obj2.GetComponent<DrawData>().DrawDel();
					}
				} else 
				if(y == -1) {
					if(!Utils.moveFull(s_obj.GetComponent<DrawData>().draw)
					   && !Utils.moveFull(s_obj2.GetComponent<DrawData>().draw)){
						s_obj.GetComponent<DrawData>().draw |= (int)Def.MoveDir.SOUTH;
						s_obj2.GetComponent<DrawData>().draw |= (int)Def.MoveDir.NORTH;
					}
					if(draw_mode){
						s_obj.GetComponent<DrawData>().DrawLine();
						s_obj2.GetComponent<DrawData>().DrawLine();
					} else {
						s_obj.GetComponent<DrawData>().DrawDel();
						s_obj2.GetComponent<DrawData>().DrawDel();
					}
				}
			}

			// Grid indices include the border, so the tile name uses i-1 and j-1: cell i 1, j 1
			// maps to "full 0 - 0". Border cells get no tile.
			if(i==list_drag.Count-1) {
				int full_i = list_drag[i].GetComponent<DrawData>().i;
				int full_j = list_drag[i].GetComponent<DrawData>().j;
				if(full_i >= 1 && full_j >= 1 && full_i < data.height+1 && full_j < data.width+1) {
					GameObject obj_full = GameObject.Find("floor_data").transform.Find("layer_full").transform.Find( "full " + (full_i-1) + " - " + (full_j-1)).gameObject;
					obj_full.GetComponent<SpriteRenderer>().sprite = stage.hi_light;
				}
			} else {
				int full_i = list_drag[i].GetComponent<DrawData>().i;
				int full_j = list_drag[i].GetComponent<DrawData>().j;
				if(full_i >= 1 && full_j >= 1 && full_i < data.height+1  && full_j < data.width+1) {
					GameObject obj_full = GameObject.Find("floor_data").transform.Find("layer_full").transform.Find( "full " + (full_i-1) + " - " + (full_j-1)).gameObject;
					// A cell the drag has moved past loses the highlight: it shows img_full if its
					// lock entry is full, and is otherwise left empty.
					if(obj_full.GetComponent<SpriteRenderer>().sprite == stage.hi_light) {
						if(Utils.moveFull(stage.m_lock[full_i,full_j].GetComponent<MarkData>().data)){
							obj_full.GetComponent<SpriteRenderer>().sprite = stage.img_full;
						} else {
							obj_full.GetComponent<SpriteRenderer>().sprite = null;
						}
					} 
				}
			}
		}
	}

	/// <summary>
	/// Undoes the link between the cells at idx-1 and idx, the reverse of what DrawLine added.
	/// </summary>
	public void RemoveLink(int idx)
	{
		GameObject s_obj = list_drag[idx-1];
		GameObject s_obj2 = list_drag[idx];
		// Signs are the reverse of DrawLine's: x 1 means the later cell is one column to the west,
		// so it holds EAST and the earlier cell holds WEST.
		float x = s_obj.GetComponent<DrawData>().j - s_obj2.GetComponent<DrawData>().j;
		float y = s_obj2.GetComponent<DrawData>().i - s_obj.GetComponent<DrawData>().i;
		if(x == 1) {
			// Only the later cell's bit is tested before both bits are taken off.
			if(Utils.checkLink(s_obj2.GetComponent<DrawData>().draw, Def.MoveDir.EAST)){
				s_obj2.GetComponent<DrawData>().draw-=(int)Def.MoveDir.EAST;
				s_obj.GetComponent<DrawData>().draw-=(int)Def.MoveDir.WEST;
			}
		} else 
		if(x == -1) {
			if(Utils.checkLink(s_obj2.GetComponent<DrawData>().draw, Def.MoveDir.WEST)){
				s_obj2.GetComponent<DrawData>().draw-=(int)Def.MoveDir.WEST;
				s_obj.GetComponent<DrawData>().draw-=(int)Def.MoveDir.EAST;
			}
		} else 
		if(y == 1) {
			if(Utils.checkLink(s_obj2.GetComponent<DrawData>().draw, Def.MoveDir.NORTH)){
				s_obj2.GetComponent<DrawData>().draw-=(int)Def.MoveDir.NORTH;
				s_obj.GetComponent<DrawData>().draw-=(int)Def.MoveDir.SOUTH;
			}
		} else 
		if(y == -1) {
			if(Utils.checkLink(s_obj2.GetComponent<DrawData>().draw, Def.MoveDir.SOUTH)){
				s_obj2.GetComponent<DrawData>().draw-=(int)Def.MoveDir.SOUTH;
				s_obj.GetComponent<DrawData>().draw-=(int)Def.MoveDir.NORTH;
			}
		}
		// Repaints both cells the opposite way from DrawLine: DrawDel in draw mode and DrawLine in
		// erase mode.
		if (draw_mode) {
			s_obj2.GetComponent<DrawData>().DrawDel();
			s_obj.GetComponent<DrawData>().DrawDel();
		} else {
			s_obj2.GetComponent<DrawData>().DrawLine();
			s_obj.GetComponent<DrawData>().DrawLine();
		}

		// Clears the highlight from the removed cell's tile, using the same border offset as
		// DrawLine.
		if (s_obj2.GetComponent<DrawData>().i - 1 >= 0 && s_obj2.GetComponent<DrawData>().j - 1 >= 0 
		    && s_obj2.GetComponent<DrawData>().i - 1 < data.height && s_obj2.GetComponent<DrawData>().j - 1 < data.width) {
			GameObject obj_full = GameObject.Find("floor_data").transform.Find("layer_full").transform.Find( "full " + (s_obj2.GetComponent<DrawData>().i-1) + " - " + (s_obj2.GetComponent<DrawData>().j-1)).gameObject;
			if(obj_full.GetComponent<SpriteRenderer>().sprite == stage.hi_light) {
				obj_full.GetComponent<SpriteRenderer>().sprite = null;
			}
		}
	}

	/// <summary>
	/// Commits a finished path to the board: in draw mode it adds mark links, and in erase mode it
	/// removes unlocked ones, then redraws every hint.
	/// </summary>
	public void SetLink(List<GameObject> list)
	{
		for (int i = 1; i < list.Count; ++i) {

			GameObject s_obj = list[i-1];
			GameObject s_obj2 = list[i];
			// mark, hint and m_lock share DrawData's bordered i and j indices.
			GameObject mark = stage.mark[s_obj.GetComponent<DrawData>().i, s_obj.GetComponent<DrawData>().j];
			GameObject mark2 = stage.mark[s_obj2.GetComponent<DrawData>().i, s_obj2.GetComponent<DrawData>().j];
			GameObject hint = stage.hint[s_obj.GetComponent<DrawData>().i, s_obj.GetComponent<DrawData>().j];
			GameObject hint2 = stage.hint[s_obj2.GetComponent<DrawData>().i, s_obj2.GetComponent<DrawData>().j];
			float x = s_obj2.GetComponent<DrawData>().j - s_obj.GetComponent<DrawData>().j;
			float y = s_obj.GetComponent<DrawData>().i - s_obj2.GetComponent<DrawData>().i;

			// Adding a link needs at least one of the two cells' DrawData.data to allow that
			// direction, and neither mark may be full.
			if(draw_mode) {
				if(x == 1) {
					bool east = Utils.checkLink(s_obj.GetComponent<DrawData>().data, Def.MoveDir.EAST);
					bool west = Utils.checkLink(s_obj2.transform.GetComponent<DrawData>().data, Def.MoveDir.WEST);
					if(west || east) {
						if( !Utils.moveFull(mark.GetComponent<MarkData>().data)
						   && !Utils.moveFull(mark2.GetComponent<MarkData>().data)){
							mark.GetComponent<MarkData>().data |= (int)Def.MoveDir.EAST;
							mark2.GetComponent<MarkData>().data |= (int)Def.MoveDir.WEST;
							// A direction that is now linked is taken out of the hint's r bits
							// where present.
							if(Utils.checkLink(hint.GetComponent<HintData>().r, Def.MoveDir.EAST))
								hint.GetComponent<HintData>().r -= (int)Def.MoveDir.EAST;
							if(Utils.checkLink(hint2.GetComponent<HintData>().r, Def.MoveDir.WEST))
								hint2.GetComponent<HintData>().r -= (int)Def.MoveDir.WEST;
						}
					}
				} else 
				if(x == -1) {
					bool west = Utils.checkLink(s_obj.GetComponent<DrawData>().data, Def.MoveDir.WEST);
					bool east = Utils.checkLink(s_obj2.transform.GetComponent<DrawData>().data, Def.MoveDir.EAST);
					if(east || west) {
						if(!Utils.moveFull(mark.GetComponent<MarkData>().data) && !Utils.moveFull(mark2.GetComponent<MarkData>().data)){
							mark.GetComponent<MarkData>().data |= (int)Def.MoveDir.WEST;
							mark2.GetComponent<MarkData>().data |= (int)Def.MoveDir.EAST;
							if(Utils.checkLink(hint.GetComponent<HintData>().r, Def.MoveDir.WEST))
								hint.GetComponent<HintData>().r -= (int)Def.MoveDir.WEST;
							if(Utils.checkLink(hint2.GetComponent<HintData>().r, Def.MoveDir.EAST))
								hint2.GetComponent<HintData>().r -= (int)Def.MoveDir.EAST;
						}	
					}
				} else 
				if(y == 1) {
					bool north = Utils.checkLink(s_obj.GetComponent<DrawData>().data, Def.MoveDir.NORTH);
					bool south = Utils.checkLink(s_obj2.transform.GetComponent<DrawData>().data, Def.MoveDir.SOUTH);
					if(south || north) {
						if(!Utils.moveFull(mark.GetComponent<MarkData>().data) && !Utils.moveFull(mark2.GetComponent<MarkData>().data)){
							mark.GetComponent<MarkData>().data |= (int)Def.MoveDir.NORTH;
							mark2.GetComponent<MarkData>().data |= (int)Def.MoveDir.SOUTH;
							if(Utils.checkLink(hint.GetComponent<HintData>().r, Def.MoveDir.NORTH))
								hint.GetComponent<HintData>().r -= (int)Def.MoveDir.NORTH;
							if(Utils.checkLink(hint2.GetComponent<HintData>().r, Def.MoveDir.SOUTH))
								hint2.GetComponent<HintData>().r -= (int)Def.MoveDir.SOUTH;
						}
					}
				} else 
				if(y == -1) {
					bool south = Utils.checkLink(s_obj.GetComponent<DrawData>().data, Def.MoveDir.SOUTH);
					bool north = Utils.checkLink(s_obj2.transform.GetComponent<DrawData>().data, Def.MoveDir.NORTH);
					if(north || south) {
						if(!Utils.moveFull(mark.GetComponent<MarkData>().data) && !Utils.moveFull(mark2.GetComponent<MarkData>().data)){
							mark.GetComponent<MarkData>().data |= (int)Def.MoveDir.SOUTH;
							mark2.GetComponent<MarkData>().data |= (int)Def.MoveDir.NORTH;
							if(Utils.checkLink(hint.GetComponent<HintData>().r, Def.MoveDir.SOUTH))
								hint.GetComponent<HintData>().r -= (int)Def.MoveDir.SOUTH;
							if(Utils.checkLink(hint2.GetComponent<HintData>().r, Def.MoveDir.NORTH))
								hint2.GetComponent<HintData>().r -= (int)Def.MoveDir.NORTH;
						}
					}
				}
			} else {
				// Lock grid entries for both cells; a direction set here is never removed by
				// erasing.
				GameObject m_lock = stage.m_lock[s_obj.GetComponent<DrawData>().i, s_obj.GetComponent<DrawData>().j];
				GameObject m_lock2 = stage.m_lock[s_obj2.GetComponent<DrawData>().i, s_obj2.GetComponent<DrawData>().j];
				if(x == 1) {
					// Erasing needs the first cell's mark to hold the link; each side then loses
					// its bit unless its lock holds it, and the hint's w bit for that direction is
					// cleared as well.
					if(Utils.checkLink(mark.GetComponent<MarkData>().data, Def.MoveDir.EAST)){
						if(!Utils.checkLink(m_lock.GetComponent<MarkData>().data, Def.MoveDir.EAST)){
							mark.GetComponent<MarkData>().data -= (int)Def.MoveDir.EAST;
							if(Utils.checkLink(hint.GetComponent<HintData>().w, Def.MoveDir.EAST))
								hint.GetComponent<HintData>().w-=(int)Def.MoveDir.EAST;
						}

						if(!Utils.checkLink(m_lock2.GetComponent<MarkData>().data, Def.MoveDir.WEST)){
							mark2.GetComponent<MarkData>().data -= (int)Def.MoveDir.WEST;
							if(Utils.checkLink(hint2.GetComponent<HintData>().w, Def.MoveDir.WEST))
								hint2.GetComponent<HintData>().w-=(int)Def.MoveDir.WEST;
						}
					}
				} else 
				if(x == -1) {
					if(Utils.checkLink(mark.GetComponent<MarkData>().data, Def.MoveDir.WEST)) {
						if(!Utils.checkLink(m_lock.GetComponent<MarkData>().data, Def.MoveDir.WEST)){
							mark.GetComponent<MarkData>().data -= (int)Def.MoveDir.WEST;
							if(Utils.checkLink(hint.GetComponent<HintData>().w, Def.MoveDir.WEST))
								hint.GetComponent<HintData>().w-=(int)Def.MoveDir.WEST;

						}
						if(!Utils.checkLink(m_lock2.GetComponent<MarkData>().data, Def.MoveDir.EAST)){
							mark2.GetComponent<MarkData>().data -= (int)Def.MoveDir.EAST;
							if(Utils.checkLink(hint2.GetComponent<HintData>().w, Def.MoveDir.EAST))
								hint2.GetComponent<HintData>().w-=(int)Def.MoveDir.EAST;
						}
					}
				} else 
				if(y == 1) {
					if(Utils.checkLink(mark.GetComponent<MarkData>().data, Def.MoveDir.NORTH)) {
						if(!Utils.checkLink(m_lock.GetComponent<MarkData>().data, Def.MoveDir.NORTH)){
							mark.GetComponent<MarkData>().data -= (int)Def.MoveDir.NORTH;
							if(Utils.checkLink(hint.GetComponent<HintData>().w, Def.MoveDir.NORTH))
								hint.GetComponent<HintData>().w-=(int)Def.MoveDir.NORTH;
						}
						if(!Utils.checkLink(m_lock2.GetComponent<MarkData>().data, Def.MoveDir.SOUTH)){
							mark2.GetComponent<MarkData>().data -= (int)Def.MoveDir.SOUTH;
							if(Utils.checkLink(hint2.GetComponent<HintData>().w, Def.MoveDir.SOUTH))
								hint2.GetComponent<HintData>().w-=(int)Def.MoveDir.SOUTH;
						}
					}
				} else 
				if(y == -1) {
					if(Utils.checkLink(mark.GetComponent<MarkData>().data, Def.MoveDir.SOUTH)){
						if(!Utils.checkLink(m_lock.GetComponent<MarkData>().data, Def.MoveDir.SOUTH)){
							mark.GetComponent<MarkData>().data -= (int)Def.MoveDir.SOUTH;
							if(Utils.checkLink(hint.GetComponent<HintData>().w, Def.MoveDir.SOUTH))
								hint.GetComponent<HintData>().w-=(int)Def.MoveDir.SOUTH;
						}
						if(!Utils.checkLink(m_lock2.GetComponent<MarkData>().data, Def.MoveDir.NORTH)){
							mark2.GetComponent<MarkData>().data -= (int)Def.MoveDir.NORTH;
							if(Utils.checkLink(hint2.GetComponent<HintData>().w, Def.MoveDir.NORTH))
								hint2.GetComponent<HintData>().w-=(int)Def.MoveDir.NORTH;
						}
					}
				}
			}
		}

		// Runs once after the whole path, so hints are repainted from the final state.
		drawHint();
	}

	/// <summary>
	/// Paints the img_full sprite on each interior tile whose mark is full and clears all others,
	/// which also wipes any drag highlight.
	/// </summary>
	public void drawFull()
	{
		for(int i=1; i<data.height+1; i++) {
			for(int j=1; j<data.width+1; j++) {
				GameObject obj_full = GameObject.Find("floor_data").transform.Find("layer_full").transform.Find("full " + (i-1) + " - " + (j-1)).gameObject;
				if(Utils.moveFull(stage.mark[i,j].GetComponent<MarkData>().data)){
					obj_full.GetComponent<SpriteRenderer>().sprite = stage.img_full;
				} else {
					obj_full.GetComponent<SpriteRenderer>().sprite = null;
				}
			}
		}
	}

	/// <summary>
	/// Repaints every mark, border included, and then tests for a win.
	/// </summary>
	public void drawMark()
	{
		for(int i=0; i<data.height+2; i++) {
			for(int j=0; j<data.width+2; j++) {
				stage.mark[i,j].GetComponent<MarkData>().DrawMark();
			}
		}
		// The full tiles are refreshed before CheckEndGame, so the board already shows the last
		// change when the clear is detected.
		drawFull();
		CheckEndGame();
	}

	/// <summary>
	/// Same walk over the lock grid, then the full tiles are refreshed.
	/// </summary>
	public void drawLock()
	{
		for(int i=0; i<data.height+2; i++) {
			for(int j=0; j<data.width+2; j++) {
				stage.m_lock[i,j].GetComponent<MarkData>().DrawLock();
			}
		}
		drawFull();
	}

	public void drawHint()
	{
		for(int i=0; i<data.height+2; i++) {
			for(int j=0; j<data.width+2; j++) {
				stage.hint[i,j].GetComponent<HintData>().DrawHint();
			}
		}
	}

	/// <summary>
	/// The room is cleared only when every floor tile's solve value equals its mark tile's bits
	/// exactly; the first mismatch stops the search.
	/// </summary>
	void CheckEndGame()
	{
		for(int i=0; i<data.height; i++) {
			for(int j=0; j<data.width; j++) {
				GameObject p = GameObject.Find("floor_data").transform.Find("layer_floor").transform.Find("floor " + i + " - " + j).gameObject;
				GameObject m = GameObject.Find("floor_data").transform.Find("layer_mark").transform.Find("mark " + i + " - " + j).gameObject;
				if(p.GetComponent<FloorData>().solve != m.GetComponent<MarkData>().data)
					return;
			}
		}

		// A clear flags the stage and swaps the camera's setting child for maid_run.
		stage.stage_clear = true;
		Camera.main.transform.Find("setting").gameObject.SetActive(false);
		Camera.main.transform.Find("maid_run").gameObject.SetActive(true);
	}

	/// <summary>
	/// Relies on hs_cache holding the current house, which setHouse sets up. Room saves are
	/// zero-based, so room-1 is this room and room is the next.
	/// </summary>
	public void EndGame()
	{
		end_game = true;
		result.gameObject.SetActive(true);
		// The first clear rewards the player; a replay only moves the stored position on.
		if(hs_cache.getRoomSave(room-1) != (int)HouseSave.HouseObj.FINISHED){
			hs_cache.setRoomSave(room-1, (int)HouseSave.HouseObj.FINISHED);
			Def.GameData gd = Utils.getGameData();
			// The room's star value is added to both gold and the star total; for example, a
			// 3-star room adds 3 to each.
			gd.gold+= house_data[house-1].getRoom(room).star;
			gd.star+=house_data[house-1].getRoom(room).star;
			Utils.setGameData(gd.star, gd.gold);
			main_ui.transform.Find("star").Find("star_count").GetComponent<StarCount>().UpdateStar();
			// The label pads the numbers: house 3, room 12 gives "h03_r0012".
			Analytics.getTracker().sendEvent("room_cleared", string.Format("h{0:00}_r{1:0000}", house, room), string.Empty);

			// If more rooms follow, the next one goes from UNLOCK to UNFINISHED and becomes the
			// stored room.
			if(room < house_data[house-1].getRoomCount()) {
				if(hs_cache.getRoomSave(room) == (int)HouseSave.HouseObj.UNLOCK){
					hs_cache.setRoomSave(room, (int)HouseSave.HouseObj.UNFINISHED);
				}
				PlayerPrefs.SetInt("curHouse", house);
				PlayerPrefs.SetInt("curRoom", room+1);
			} else {
				// After the last room, play moves to room 1 of the next house when there is one (a
				// value above 0), and the share panel is shown.
				if(house_data[house-1].getNextHouse() > 0){
					PlayerPrefs.SetInt("curHouse", house_data[house-1].getNextHouse());
					PlayerPrefs.SetInt("curRoom", 1);
				}
				Analytics.getTracker().sendEvent("house_cleared", "house_"+house, string.Empty);
				share.SetActive(true);
			}
		} else {
			// A replay only moves the stored position; it gives no reward and sends no events.
			if(room < house_data[house-1].getRoomCount()) {
				PlayerPrefs.SetInt("curHouse", house);
				PlayerPrefs.SetInt("curRoom", room+1);
			} else {
				if(house_data[house-1].getNextHouse() > 0){
					PlayerPrefs.SetInt("curHouse", house_data[house-1].getNextHouse());
					PlayerPrefs.SetInt("curRoom", 1);
				}
			}
		}
		
		// Without a Facebook login the score panel opens at once; otherwise it opens after the
		// score round trip.
		if(FBInit.fb_init) {
			if(FB.IsLoggedIn) {
				UpdateScore();
			} else {
				score.gameObject.SetActive(true);
			}
		} else {
			score.gameObject.SetActive(true);
		}

	}

	/// <summary>
	/// Does nothing unless logged in; the panel is shown later in the callbacks.
	/// </summary>
	public void UpdateScore()
	{
		if (!FB.IsLoggedIn) {
			return;
		}
		CallFBUpdateRanking();
	}

	void CallFBUpdateRanking() {
		// Reads the player's stored score; GetHighScore receives the reply.
		FB.API ("/me/scores", Facebook.HttpMethod.GET, GetHighScore, (Dictionary<string, string>)null);
	}

	/// <summary>
	/// A reply with no text ends here without opening the score panel.
	/// </summary>
	void GetHighScore(FBResult result)
	{
		if (result.Text == null)
		{
			return;
		}
		List<object> scoreList  = Utils.DeserializeScores(result.Text);
		// Each entry overwrites high_star, so the last one wins; an empty list keeps the previous
		// value.
		foreach(object obj in scoreList) {
			Dictionary<string, object> entry = (Dictionary<string, object>) obj;
			high_star = int.Parse(entry["score"].ToString());
		}

		int curr_star = Utils.getGameData().star;
		// Posts the local star total only when it beats the stored score; otherwise the panel
		// opens if the room has ended.
		if(high_star < curr_star) {
			var dict = new Dictionary<string, string>();
			dict["score"] = curr_star.ToString();
			FB.API ("/me/scores", Facebook.HttpMethod.POST, CallBackUpdateRanking, dict);
		} else {
			if(end_game){
				score.gameObject.SetActive(true);
			}
		}

	}

	/// <summary>
	/// Opens the panel on error as well, and reloads ScoreData only after a successful post while
	/// still logged in.
	/// </summary>
	void CallBackUpdateRanking(FBResult result) {
		if(result.Error != null)
		{
			//error
			if(end_game){
				score.gameObject.SetActive(true);
			}
			return;
		}
		if(!FB.IsLoggedIn) {
			return;
		}
		Global.getInst.getScoreData().CallScore();
		if(end_game){
			score.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Destroys the whole board object, which every tile lookup above depends on.
	/// </summary>
	public void ClearGameData()
	{
		GameObject.Destroy(GameObject.Find("floor_data"));
	}

	/// <summary>
	/// Wipes all PlayerPrefs, including curHouse, curRoom and language.
	/// </summary>
	public void ResetPlayerData()
	{
		PlayerPrefs.DeleteAll();
	}

	/// <summary>
	/// Puts both ends of the line renderer at the origin.
	/// </summary>
	public void ResetDrawLine()
	{
		draw_line.GetComponent<LineRenderer>().SetPosition(0, new Vector3(0,0,0));
		draw_line.GetComponent<LineRenderer>().SetPosition(1, new Vector3(0,0,0));
	}

	/// <summary>
	/// Clears only highlight sprites, leaving img_full tiles as they are; the names here are
	/// already zero-based.
	/// </summary>
	public void ClearHiLight()
	{
		for(int i=0; i<data.height; i++) {
			for(int j=0; j<data.width; j++) {
				GameObject obj_full = GameObject.Find("floor_data").transform.Find("layer_full").transform.Find( "full " + i + " - " + j).gameObject;
				if(obj_full.GetComponent<SpriteRenderer>().sprite == stage.hi_light) {
					obj_full.GetComponent<SpriteRenderer>().sprite = null;
				}
			}
		}
	}


}
