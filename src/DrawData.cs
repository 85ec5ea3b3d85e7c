/*
 * Lets the player drag a path across orthogonally adjacent grid cells, where each cell knows its
 * row i and column j. A press seeds the game manager's list_drag with the touched cell. Hovering
 * over a neighbour of the list's tail runs Move, then RemoveMove, to either append that cell or
 * pop the tail. Release passes the list to SetLink and clears it. The second cell of a drag fixes
 * draw_mode, which selects whether CheckMove (drawing) or CheckDel (erasing) judges each step.
 * MiniMove applies the same rules to the pointer's offset to decide whether a short preview
 * segment is shown.
 */
using UnityEngine;

public class DrawData : MonoBehaviour {
    /// <summary>
    /// This cell's own direction value; CheckMove and CheckDel test it with Utils.checkLink to see
    /// whether the cell permits a link in a given direction.
    /// </summary>
    public int data = 0;
    /// <summary>
    /// Row index into the stage's mark and m_lock grids; a smaller i means one row further north in
    /// the step arithmetic below.
    /// </summary>
    public int i = 0;
    public int j = 0;
    /// <summary>
    /// Directions currently drawn through this cell; it also indexes the line_sp and del_sp sprite
    /// arrays, so it must stay within their bounds.
    /// </summary>
    public int draw = 0;

    // Use this for initialization
    void Start () {
        
    }
    
    // Update is called once per frame
    void Update () {
        
    }

    /// <summary>
    /// Unity keeps calling this every frame while the press started on this cell is held. Because
    /// of the empty-list check, only the first call adds anything, so this cell becomes the path's
    /// start.
    /// </summary>
    void OnMouseDrag() {
        if (Global.getInst.getGameManager().stage.stage_clear)
            return;
        if (Input.touchCount > 1)
            return;
        if (Global.getInst.getGameManager().list_drag.Count <= 0)
            Global.getInst.getGameManager().addListDrag(transform.gameObject);
    }

    /// <summary>
    /// Unity calls this every frame while the pointer is over this cell's collider. It is the point
    /// where the path grows or shrinks during a drag.
    /// </summary>
    void OnMouseOver() {
        if (Input.touchCount > 1)
            return;

        if (Global.getInst.getGameManager().list_drag.Count <= 0)
            return;
            
        // The tail of the path; every adjacency and direction test measures from this cell.
        GameObject last = Global.getInst.getGameManager().list_drag[Global.getInst.getGameManager().list_drag.Count - 1].transform.gameObject;

        // The preview segment is handled only once two cells are listed, because draw_mode is not
        // set until Move runs on the second cell.
        if (Global.getInst.getGameManager().list_drag.Count > 1) {
            if (Global.getInst.getGameManager().draw_mode) {
                Global.getInst.getGameManager().draw_line.GetComponent<LineRenderer>().material.mainTexture = Global.getInst.getGameManager().stage.short_line_tx[0];
            } else {
                Global.getInst.getGameManager().draw_line.GetComponent<LineRenderer>().material.mainTexture = Global.getInst.getGameManager().stage.short_line_tx[1];
            }

            // The preview end point is taken from the pointer's world position after
            // Utils.LockAxis is applied against this cell's position.
            Vector3 mouse_pos = Utils.LockAxis(transform.position, Camera.main.ScreenToWorldPoint(Input.mousePosition));
            if (MiniMove(mouse_pos)) {
                if (Global.getInst.getGameManager().draw_mode) {
                    // The line width scales with the stage's main scale. For example, at scale 2 a
                    // drawing line is 0.44 wide and an erasing line is 0.70 wide.
                    Global.getInst.getGameManager().draw_line.GetComponent<LineRenderer>().SetWidth(0.22f * Global.getInst.getGameManager().stage.main.transform.localScale.x, 0.22f * Global.getInst.getGameManager().stage.main.transform.localScale.x);
                } else {
                    Global.getInst.getGameManager().draw_line.GetComponent<LineRenderer>().SetWidth(0.35f * Global.getInst.getGameManager().stage.main.transform.localScale.x, 0.35f * Global.getInst.getGameManager().stage.main.transform.localScale.x);
                }

                // Both ends of the segment are flattened to z = 0, with the start at this hovered
                // cell.
                Global.getInst.getGameManager().draw_line.GetComponent<LineRenderer>().SetPosition(0, new Vector3(transform.position.x, transform.position.y, 0));
                Global.getInst.getGameManager().draw_line.GetComponent<LineRenderer>().SetPosition(1, new Vector3(mouse_pos.x, mouse_pos.y, 0));                
            } else {
                Global.getInst.getGameManager().ResetDrawLine();
            }
        }

        // Accepts only orthogonal neighbours of the tail, or the tail itself. For a tail at (2,3),
        // the cell (2,4) gives a sum of 1 and passes; the diagonal (3,4) gives a sum of 2 and is
        // rejected.
        if (Mathf.Abs(last.GetComponent<DrawData>().i - i) <= 1.1 && Mathf.Abs(last.GetComponent<DrawData>().j - j) <= 1.1 && Mathf.Abs(last.GetComponent<DrawData>().i - i)+Mathf.Abs(last.GetComponent<DrawData>().j - j) <= 1.1) {
          if (Move() == true) {
                // If the tail's draw already links toward this cell, the step counts as going back
                // and the tail is removed. Otherwise this cell is appended.
                if(RemoveMove() == false) {
                    Global.getInst.getGameManager().addListDrag(transform.gameObject);
                } else {
                    Global.getInst.getGameManager().removeAtListDrag(Global.getInst.getGameManager().list_drag.Count - 1);
                }
            }
        }
    }

    void OnMouseUp() {
        // SetLink receives list_drag itself, so it must run before clearListDrag empties the path.
        Global.getInst.getGameManager().SetLink(Global.getInst.getGameManager().list_drag);
        Global.getInst.getGameManager().clearListDrag();
        Global.getInst.getGameManager().drawMark();
        Global.getInst.getGameManager().ResetDrawLine();
    }

    /// <summary>
    /// Decides whether stepping from the tail to this cell is allowed. An empty list always allows
    /// the step.
    /// </summary>
    bool Move() {
        if (Global.getInst.getGameManager().list_drag.Count <= 0)
            return true;

        GameObject last = Global.getInst.getGameManager().list_drag[Global.getInst.getGameManager().list_drag.Count - 1].gameObject;

        GameObject m_last = Global.getInst.getGameManager().stage.mark[last.GetComponent<DrawData>().i, last.GetComponent<DrawData>().j];
        GameObject m = Global.getInst.getGameManager().stage.mark[i, j];

        GameObject m_last_lock = Global.getInst.getGameManager().stage.m_lock[last.GetComponent<DrawData>().i, last.GetComponent<DrawData>().j];
        GameObject m_lock = Global.getInst.getGameManager().stage.m_lock[i, j];

        // x is the column change, and y is the inverted row change so that +1 means north. For
        // example, a tail at (3,2) and this cell at (2,2) give y = 1, which is NORTH.
        float x = j - last.GetComponent<DrawData>().j;
        float y = last.GetComponent<DrawData>().i - i;

        // Only on the second cell, when the tail is still list_drag[0]: if the first cell's mark
        // already links in the step direction, the drag erases (draw_mode false); otherwise it
        // draws.
        if (Global.getInst.getGameManager().list_drag.Count == 1) {
            GameObject first = Global.getInst.getGameManager().stage.mark[Global.getInst.getGameManager().list_drag[0].GetComponent<DrawData>().i, Global.getInst.getGameManager().list_drag[0].GetComponent<DrawData>().j];
            float x_ = j - Global.getInst.getGameManager().list_drag[0].GetComponent<DrawData>().j;
            float y_ = Global.getInst.getGameManager().list_drag[0].GetComponent<DrawData>().i - i;

            if (x_ == 1) {
                if (Utils.checkLink(first.GetComponent<MarkData>().data, Def.MoveDir.EAST) == true) {
                    Global.getInst.getGameManager().draw_mode = false;
                } else {
                    Global.getInst.getGameManager().draw_mode = true;
                }
            } else if (x_ == -1) {
                if (Utils.checkLink(first.GetComponent<MarkData>().data, Def.MoveDir.WEST) == true) {
                    Global.getInst.getGameManager().draw_mode = false;
                } else {
                    Global.getInst.getGameManager().draw_mode = true;
                }
            } else if (y_ == 1) {
                if (Utils.checkLink(first.GetComponent<MarkData>().data, Def.MoveDir.NORTH) == true) {
                    Global.getInst.getGameManager().draw_mode = false;
                } else {
                    Global.getInst.getGameManager().draw_mode = true;
                }
            } else if (y_ == -1) {
                if (Utils.checkLink(first.GetComponent<MarkData>().data, Def.MoveDir.SOUTH) == true) {
                    Global.getInst.getGameManager().draw_mode = false;
                } else {
                    Global.getInst.getGameManager().draw_mode = true;
                }
            }
        }

        if (Global.getInst.getGameManager().draw_mode) {
            // Once the tail's draw is full, drawing can only step back onto the cell listed before
            // it.
            if(Utils.moveFull(last.GetComponent<DrawData>().draw)) {
                GameObject before_last = Global.getInst.getGameManager().list_drag[Global.getInst.getGameManager().list_drag.Count - 2].gameObject;
                if(this.transform.gameObject == before_last) {
                    return true;
                } else {
                    return false;
                }
            }

            // last_dir points from the tail toward this cell, and dir points back from this cell
            // toward the tail. The same pair is passed in every branch below.
            if (x == 1) {
                return CheckMove(last, data, m_last.GetComponent<MarkData>().data, m.GetComponent<MarkData>().data, Def.MoveDir.EAST, Def.MoveDir.WEST);
            } else if (x == -1) {
                return CheckMove(last, data, m_last.GetComponent<MarkData>().data, m.GetComponent<MarkData>().data, Def.MoveDir.WEST, Def.MoveDir.EAST);
            } else if (y == 1) {
                return CheckMove(last, data, m_last.GetComponent<MarkData>().data, m.GetComponent<MarkData>().data, Def.MoveDir.NORTH, Def.MoveDir.SOUTH);
            } else if (y == -1) {
                return CheckMove(last, data, m_last.GetComponent<MarkData>().data, m.GetComponent<MarkData>().data, Def.MoveDir.SOUTH, Def.MoveDir.NORTH);
            }
        } else {
            // Erasing steps are judged by CheckDel, which also receives the m_lock values of both
            // cells.
            if (x == 1) {
                return CheckDel(last.GetComponent<DrawData>().data, data, m_last.GetComponent<MarkData>().data, m.GetComponent<MarkData>().data, Def.MoveDir.EAST, Def.MoveDir.WEST, m_last_lock.GetComponent<MarkData>().data, m_lock.GetComponent<MarkData>().data);
            } else if (x == -1) {
                return CheckDel(last.GetComponent<DrawData>().data, data, m_last.GetComponent<MarkData>().data, m.GetComponent<MarkData>().data, Def.MoveDir.WEST, Def.MoveDir.EAST, m_last_lock.GetComponent<MarkData>().data, m_lock.GetComponent<MarkData>().data);
            } else if (y == 1) {
                return CheckDel(last.GetComponent<DrawData>().data, data, m_last.GetComponent<MarkData>().data, m.GetComponent<MarkData>().data, Def.MoveDir.NORTH, Def.MoveDir.SOUTH, m_last_lock.GetComponent<MarkData>().data, m_lock.GetComponent<MarkData>().data);
            } else if (y == -1) {
                return CheckDel(last.GetComponent<DrawData>().data, data, m_last.GetComponent<MarkData>().data, m.GetComponent<MarkData>().data, Def.MoveDir.SOUTH, Def.MoveDir.NORTH, m_last_lock.GetComponent<MarkData>().data, m_lock.GetComponent<MarkData>().data);
            }
        }
        return false;
    }

    /// <summary>
    /// Mirrors Move, but measures the pointer's world offset from the tail's position rather than
    /// the grid step. The result decides whether OnMouseOver draws the preview segment.
    /// </summary>
    bool MiniMove(Vector3 pos) {
        if (Global.getInst.getGameManager().list_drag.Count <= 0)
            return true;

        GameObject last = Global.getInst.getGameManager().list_drag[Global.getInst.getGameManager().list_drag.Count - 1].gameObject;

        GameObject m_last = Global.getInst.getGameManager().stage.mark[last.GetComponent<DrawData>().i, last.GetComponent<DrawData>().j];
        GameObject m = Global.getInst.getGameManager().stage.mark[i, j];

        GameObject m_last_lock = Global.getInst.getGameManager().stage.m_lock[last.GetComponent<DrawData>().i, last.GetComponent<DrawData>().j];
        GameObject m_lock = Global.getInst.getGameManager().stage.m_lock[i, j];

        float x = pos.x - last.transform.position.x;
        float y = pos.y - last.transform.position.y;

        // The offset limit is the stage's main scale less 0.0001, so an offset exactly equal to
        // the scale is already out of range.
        float size = Global.getInst.getGameManager().stage.main.transform.localScale.x - 0.0001f;

        // No preview is shown while either this cell or the tail has a full draw.
        if (Utils.moveFull(draw) || Utils.moveFull(last.GetComponent<DrawData>().draw)) {
            return false;
        } else {
            if (Global.getInst.getGameManager().draw_mode) {
                if (x >= size || y >= size || x <= -size || y <= -size) {
                    return false;
                } else {
                    // x is tested before y, so any nonzero in-range x wins. For example, at scale
                    // 1 an offset of x = 0.1, y = 0.8 is judged as EAST. Only when x is exactly 0
                    // does y choose NORTH or SOUTH.
                    if (x > 0 && x < size) {
                        return CheckMove(last, data, m_last.GetComponent<MarkData>().data, m.GetComponent<MarkData>().data, Def.MoveDir.EAST, Def.MoveDir.WEST);
                    } else if (x > -size && x < 0) {
                        return CheckMove(last, data, m_last.GetComponent<MarkData>().data, m.GetComponent<MarkData>().data, Def.MoveDir.WEST, Def.MoveDir.EAST);
                    } else if (y > 0 && y < size) {
                        return CheckMove(last, data, m_last.GetComponent<MarkData>().data, m.GetComponent<MarkData>().data, Def.MoveDir.NORTH, Def.MoveDir.SOUTH);
                    } else if (y > -size && y < 0) {
                        return CheckMove(last, data, m_last.GetComponent<MarkData>().data, m.GetComponent<MarkData>().data, Def.MoveDir.SOUTH, Def.MoveDir.NORTH);
                    }
                }
            } else {
                if (x >= size || y >= size || x <= -size || y <= -size) {
                    return false;
                } else {
                    if (x > 0 && x < size) {
                        return CheckDel(last.GetComponent<DrawData>().data, data, m_last.GetComponent<MarkData>().data, m.GetComponent<MarkData>().data, Def.MoveDir.EAST, Def.MoveDir.WEST, m_last_lock.GetComponent<MarkData>().data, m_lock.GetComponent<MarkData>().data);
                    } else if (x > -size && x < 0) {
                        return CheckDel(last.GetComponent<DrawData>().data, data, m_last.GetComponent<MarkData>().data, m.GetComponent<MarkData>().data, Def.MoveDir.WEST, Def.MoveDir.EAST, m_last_lock.GetComponent<MarkData>().data, m_lock.GetComponent<MarkData>().data);
                    } else if (y > 0 && y < size) {
                        return CheckDel(last.GetComponent<DrawData>().data, data, m_last.GetComponent<MarkData>().data, m.GetComponent<MarkData>().data, Def.MoveDir.NORTH, Def.MoveDir.SOUTH, m_last_lock.GetComponent<MarkData>().data, m_lock.GetComponent<MarkData>().data);
                    } else if (y > -size && y < 0) {
                        return CheckDel(last.GetComponent<DrawData>().data, data, m_last.GetComponent<MarkData>().data, m.GetComponent<MarkData>().data, Def.MoveDir.SOUTH, Def.MoveDir.NORTH, m_last_lock.GetComponent<MarkData>().data, m_lock.GetComponent<MarkData>().data);
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Shows the drawn state of this cell and, for interior cells, sets the matching "full" overlay
    /// once the cell is complete.
    /// </summary>
    public void DrawLine() {
        transform.GetComponent<SpriteRenderer>().sprite = Global.getInst.getGameManager().stage.line_sp[draw];

        GameObject m = Global.getInst.getGameManager().stage.mark[i, j];

        // Cells with i or j equal to 0, or beyond height or width, have no overlay and are
        // skipped.
        if (i < 1 || j < 1 || i >= Global.getInst.getGameManager().data.height + 1 || j >= Global.getInst.getGameManager().data.width + 1) {

        } else {
            // Interior cell (i,j) maps to overlay "full (i-1) - (j-1)"; for example, cell (1,3)
            // uses "full 0 - 2".
            GameObject full = GameObject.Find("floor_data").transform.Find("layer_full").transform.Find("full " + (i - 1) + " - " + (j - 1)).gameObject;
            // The drawn directions are OR-ed with the mark's data, so existing mark links count
            // toward completion. This method only sets the overlay and never clears it.
            if (Utils.moveFull(draw | m.GetComponent<MarkData>().data)) {
                full.GetComponent<SpriteRenderer>().sprite = Global.getInst.getGameManager().stage.img_full;
            }
        }
    }

    /// <summary>
    /// The erase counterpart of DrawLine. It reads the m_lock grid and removes the overlay only
    /// when neither draw nor the lock value is full.
    /// </summary>
    public void DrawDel() {
        transform.GetComponent<SpriteRenderer>().sprite = Global.getInst.getGameManager().stage.del_sp[draw];

        GameObject m = Global.getInst.getGameManager().stage.m_lock[i, j];

        if (i < 1 || j < 1 || i >= Global.getInst.getGameManager().data.height + 1 || j >= Global.getInst.getGameManager().data.width + 1) {

        } else {
            GameObject full = GameObject.Find("floor_data").transform.Find("layer_full").transform.Find("full " + (i - 1) + " - " + (j - 1)).gameObject;

            if (Utils.moveFull(draw) == false && Utils.moveFull(m.GetComponent<MarkData>().data) == false)
                full.GetComponent<SpriteRenderer>().sprite = null;
        }        
    }

    /// <summary>
    /// Reports whether the tail's draw already points toward this cell. With fewer than two cells
    /// it returns false, so the start cell is never popped.
    /// </summary>
    bool RemoveMove() {
        if (Global.getInst.getGameManager().list_drag.Count < 2)
            return false;

        GameObject last = Global.getInst.getGameManager().list_drag[Global.getInst.getGameManager().list_drag.Count - 1].gameObject;

        float x = j - last.GetComponent<DrawData>().j;
        float y = last.GetComponent<DrawData>().i - i;

        if (x == 1) {
            if (Utils.checkLink(last.GetComponent<DrawData>().draw, Def.MoveDir.EAST)) {
                return true;
            }
        } else if (x == -1) {
            if (Utils.checkLink(last.GetComponent<DrawData>().draw, Def.MoveDir.WEST)) {
                return true;
            }
        } else if (y == 1) {
            if (Utils.checkLink(last.GetComponent<DrawData>().draw, Def.MoveDir.NORTH)) {
                return true;
            }
        } else if (y == -1) {
            if (Utils.checkLink(last.GetComponent<DrawData>().draw, Def.MoveDir.SOUTH)) {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Drawing rule. A step needs permission from either the tail's data toward this cell or this
    /// cell's data back toward the tail. A full mark on either side then allows only its own
    /// existing link. When the tail's mark and draw each count as a single link under moveOne, they
    /// must be equal or one of them must point toward this cell. Every other permitted case passes.
    /// </summary>
    bool CheckMove(GameObject last, int data, int m_last_data, int m_data, Def.MoveDir last_dir, Def.MoveDir dir) {
        bool temp_draw = Utils.checkLink(last.GetComponent<DrawData>().data, last_dir);
        bool temp_data = Utils.checkLink(data, dir);
        if (temp_data || temp_draw) {
            if (Utils.moveFull(m_data)) {
                if (Utils.checkLink(m_data, dir)) {
                    return true;
                } else {
                    return false;
                }
            }

            if (Utils.moveFull(m_last_data)) {
                if (Utils.checkLink(m_last_data, last_dir)) {
                    return true;
                } else {
                    return false;
                }
            }

            if (Utils.moveOne(m_last_data) && Utils.moveOne(last.GetComponent<DrawData>().draw)) {
                if (last.GetComponent<DrawData>().draw == m_last_data) {
                    return true;
                }

                if (Utils.checkLink(last.GetComponent<DrawData>().draw, last_dir) || Utils.checkLink(m_last_data, last_dir)) {
                    return true;
                } else {
                    return false;
                }
            } else {
                return true;
            }
        } else {
            return false;
        }
    }

    /// <summary>
    /// Erasing rule. Permission is checked as in CheckMove. An existing link in the tail's mark
    /// toward this cell always allows the step, while a full mark on either side blocks it.
    /// </summary>
    bool CheckDel(int last_data, int data, int m_last_data, int m_data, Def.MoveDir last_dir, Def.MoveDir dir, int m_lock_s, int m_lock_e) {
        bool temp_last = Utils.checkLink(last_data, last_dir);
        bool temp = Utils.checkLink(data, dir);
        if (temp_last || temp) {
            if (Utils.checkLink(m_last_data, last_dir)) {
                return true;
            }

            if (Utils.moveFull(m_last_data) || Utils.moveFull(m_data)) {
                return false;
            }

            // Before allowing an ordinary erase step, the current path length is stored in
            // drag_change.
            Global.getInst.getGameManager().drag_change = Global.getInst.getGameManager().list_drag.Count;

            return true;
        } else {
            return false;
        }
    }
}
