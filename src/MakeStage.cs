/*
 * Builds the puzzle room when the scene starts, using the game manager's room data and the room's
 * theme prefab. Start first copies the theme's sprites into public lists. It then lays out the
 * inner floor grid with matching overlays, a ring of outer tiles, wall pieces on the grid corners,
 * and draw, mark, lock and hint objects for each cell. All of these go under named layer children
 * of a floor_data object parented to the object named main. GetWall reads the floor array filled
 * earlier in Start, so walls must be built after the floor. Start ends by scaling main and
 * starting SaveImg, which captures the screen once into the shared texture and then enables the
 * camera's Tutorial and ReadyGo components.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MakeStage : MonoBehaviour
{
    GameObject game;
    /// <summary>
    /// Inner floor objects indexed [row, column], without the outer ring; GetWall reads their
    /// FloorData.data to place walls.
    /// </summary>
    GameObject[,] floor;
    Def.RoomData data;
    /// <summary>
    /// Sized height+2 by width+2 and indexed with a +1 offset, so the first and last rows and
    /// columns hold the ring just outside the room.
    /// </summary>
    public GameObject[,] mark, m_lock, hint;
    /// <summary>
    /// Filled from the theme in Start; floor_sp holds three entries: 0 for the outer ring, and 1
    /// and 2 for the checkerboard inside.
    /// </summary>
    public List<Sprite> wall_sp, line_sp, del_sp, mark_sp, floor_sp,
        star_sp, lock_sp, wrong_sp, right_sp;
    public List<Texture> short_line_tx;
    public Sprite img_full;
    public Sprite hi_light;
    GameObject theme;
    RoomTheme rt;
    public GameObject main;
    public bool stage_clear;
    /// <summary>
    /// Keeps SaveImg from capturing the screen more than once for this component.
    /// </summary>
    bool save_img = false;

    void Start()
    {
        //房屋數據
        data = Global.getInst.getGameManager().data;
        //取得房屋主題
        theme = Resources.Load("_theme/_room/" + data.theme) as GameObject;
        // If no prefab with that theme name exists, theme is null and this line throws.
        rt = theme.GetComponent<RoomTheme>();
        //牆壁主題
        wall_sp = new List<Sprite>();
        for (int i = 0; i < rt.wall.Length; i++)
            wall_sp.Add(rt.wall[i]);
        //地板X主題
        wrong_sp = new List<Sprite>();
        for (int i = 0; i < rt.wrong.Length; i++)
            wrong_sp.Add(rt.wrong[i]);

        //路徑主題
        line_sp = new List<Sprite>();
        //刪除主題
        del_sp = new List<Sprite>();
        //標示主題
        mark_sp = new List<Sprite>();
        //鎖主題
        lock_sp = new List<Sprite>();
        //正確地板主題
        right_sp = new List<Sprite>();
        // del, mark, m_lock and right are read with the same index as line, so each of them needs
        // at least line.Length entries.
        for (int i = 0; i < rt.line.Length; i++)
        {
            line_sp.Add(rt.line[i]);
            del_sp.Add(rt.del[i]);
            mark_sp.Add(rt.mark[i]);
            lock_sp.Add(rt.m_lock[i]);
            right_sp.Add(rt.right[i]);
        }
        //星星主題
        star_sp = new List<Sprite>();
        for (int i = 0; i < rt.star.Length; i++)
            star_sp.Add(rt.star[i]);
        //地板 主題
        floor_sp = new List<Sprite>();
        floor_sp.Add(rt.floor[0]);
        floor_sp.Add(rt.floor[1]);
        floor_sp.Add(rt.floor[2]);
        //缺口路徑
        short_line_tx = new List<Texture>();
        short_line_tx.Add(rt.short_line[0]);        //一般
        short_line_tx.Add(rt.short_line[1]);        //全部填滿
        //完成圖
        img_full = rt.full;

        hi_light = rt.hilight;

        //尚未完成
        stage_clear = false;

        //場景物件
        game = Instantiate(Resources.Load("_model/floor_data")) as GameObject;
        game.name = "floor_data";
        main = GameObject.Find("main");
        // The floor_data prefab must have children named layer_floor, layer_full, layer_wall,
        // layer_draw, layer_lock, layer_mark and layer_hint, because every object made below is
        // parented under one of them.
        game.transform.parent = main.transform;

        //地板
        bool row_mod = false;
        floor = new GameObject[data.height, data.width];
        for (int i = 0; i < data.height; i++)
        {
            // row_mod flips at the start of each row, so it is true for row 0; combined with
            // column parity this gives a checkerboard: (0,0) gets floor_sp[2], (0,1) gets
            // floor_sp[1] and (1,0) gets floor_sp[1].
            row_mod = !row_mod;
            for (int j = 0; j < data.width; j++)
            {
                GameObject tmp = Instantiate(Resources.Load("_model/floor")) as GameObject;
                if (row_mod)
                {
                    // The sprites are taken through the game manager's stage reference, not
                    // through this object's own fields.
                    if (j % 2 == 0) tmp.GetComponent<SpriteRenderer>().sprite = Global.getInst.getGameManager().stage.floor_sp[2];
                    else tmp.GetComponent<SpriteRenderer>().sprite = Global.getInst.getGameManager().stage.floor_sp[1];
                }
                else
                {
                    if (j % 2 == 0) tmp.GetComponent<SpriteRenderer>().sprite = Global.getInst.getGameManager().stage.floor_sp[1];
                    else tmp.GetComponent<SpriteRenderer>().sprite = Global.getInst.getGameManager().stage.floor_sp[2];
                }
                tmp.name = "floor " + i + " - " + (j);
                // The low four bits of the cell value go to data and the remaining bits go to
                // solve; for 53, data is 5 and solve is 3.
                tmp.GetComponent<FloorData>().data = data.data[i, j] % 16;
                tmp.GetComponent<FloorData>().solve = data.data[i, j] >> 4;
                // Cells are one unit apart, centred on x and shifted down half a unit: with width
                // 4, columns 0 and 3 land at x -1.5 and 1.5; with height 4, rows 0 and 3 land at y
                // 1.0 and -2.0.
                tmp.transform.position = new Vector3(-data.width / 2.0f + j + 0.5f, data.height / 2.0f - i - 0.5f - 0.5f, 0);
                floor[i, j] = tmp;
                tmp.transform.parent = game.transform.Find("layer_floor").transform;


                //產生開卡時會出現的overlay
                GameObject full = (GameObject)Instantiate(Resources.Load("_model/full"));
                full.name = "full " + i + " - " + j;
                // Each layer has its own z: floor 0, full -0.2, walls -0.4, mark -0.6, lock -0.8,
                // draw -1 and hint -1.2.
                full.transform.position = new Vector3(-data.width / 2.0f + j + 0.5f, data.height / 2.0f - i - 0.5f - 0.5f, -0.2f);
                full.transform.parent = game.transform.Find("layer_full").transform;
            }
        }

        //外板
        for (int i = -1; i < data.height + 1; i++)
        {
            for (int j = -1; j < data.width + 1; j++)
            {
                // Only the ring just outside the room gets an outer tile, which is 2*height +
                // 2*width + 4 tiles; a 4 by 4 room gets 20.
                if (i == -1 || i == data.height)
                {
                    GameObject tmp = Instantiate(Resources.Load("_model/floor_out_room")) as GameObject;
                    tmp.GetComponent<SpriteRenderer>().sprite = Global.getInst.getGameManager().stage.floor_sp[0];
                    tmp.name = "floor out " + i + " - " + (j);
                    tmp.transform.position = new Vector3(-data.width / 2.0f + j + 0.5f, data.height / 2.0f - i - 0.5f - 0.5f, 0);
                    tmp.transform.parent = game.transform.Find("layer_floor").transform;
                }
                else if (j == -1 || j == data.width)
                {
                    GameObject tmp = Instantiate(Resources.Load("_model/floor_out_room")) as GameObject;
                    tmp.GetComponent<SpriteRenderer>().sprite = Global.getInst.getGameManager().stage.floor_sp[0];
                    tmp.name = "floor out " + i + " - " + (j);
                    tmp.transform.position = new Vector3(-data.width / 2.0f + j + 0.5f, data.height / 2.0f - i - 0.5f - 0.5f, 0);
                    tmp.transform.parent = game.transform.Find("layer_floor").transform;
                }
            }
        }

        //牆壁
        for (int i = 0; i < data.height + 1; i++)
        {
            // Walls sit on the (height+1) by (width+1) grid of cell corners, one mask from GetWall
            // per corner.
            for (int j = 0; j < data.width + 1; j++)
            {
                int wall_index = 0;
                //取得牆壁資訊
                wall_index = GetWall(i, j);
                //過濾邊界牆
                if (i == 0)
                {
                    // Boundary points pass the mask and a position code to Utils: corners use 0
                    // for top-left, 1 top-right, 2 bottom-left and 3 bottom-right; sides use 0 for
                    // top, 1 left, 2 right and 3 bottom.
                    if (j == 0)
                    {
                        wall_index = Utils.getCornerWall(Utils.get2Bit(wall_index, 2, 3), 0);
                    }
                    else if (j == data.width)
                    {
                        wall_index = Utils.getCornerWall(Utils.get2Bit(wall_index, 1, 3), 1);
                    }
                    else
                    {
                        wall_index = Utils.getSideWall(Utils.get3Bit(wall_index, 0), 0);
                    }
                }
                else if (i == data.height)
                {
                    if (j == 0)
                    {
                        wall_index = Utils.getCornerWall(Utils.get2Bit(wall_index, 0, 2), 2);
                    }
                    else if (j == data.width)
                    {
                        wall_index = Utils.getCornerWall(Utils.get2Bit(wall_index, 0, 1), 3);
                    }
                    else
                    {
                        wall_index = Utils.getSideWall(Utils.get3Bit(wall_index, 3), 3);
                    }

                }
                else if (j == 0)
                {
                    wall_index = Utils.getSideWall(Utils.get3Bit(wall_index, 1), 1);
                }
                else if (j == data.width)
                {
                    wall_index = Utils.getSideWall(Utils.get3Bit(wall_index, 2), 2);
                }
                //牆壁不存在
                if (wall_index == 0) continue;
                //產生牆壁物件
                GameObject tmp = Instantiate(Resources.Load("_model/wall")) as GameObject;
                tmp.name = "wall " + i + " - " + (j);
                // The final index selects the sprite, so wall_sp needs an entry for every value
                // the mask and the Utils helpers can produce.
                tmp.GetComponent<SpriteRenderer>().sprite = Global.getInst.getGameManager().stage.wall_sp[wall_index];
                // Using width+1 and height+1 puts each wall on a cell corner: in a 4 by 4 room,
                // point (0,0) lands at (-2.0, 1.5), the top-left corner of floor cell (0,0), whose
                // centre is at (-1.5, 1.0).
                tmp.transform.position = new Vector3(-(data.width + 1) / 2.0f + j + 0.5f, (data.height + 1) / 2.0f - i - 0.5f - 0.5f, -0.4f);
                tmp.transform.parent = game.transform.Find("layer_wall").transform;
            }
        }

        //標記、鎖 與 路徑
        mark = new GameObject[data.height + 2, data.width + 2];
        m_lock = new GameObject[data.height + 2, data.width + 2];
        hint = new GameObject[data.height + 2, data.width + 2];
        // Covers the room plus its outer ring, making four objects per cell; the draw object is
        // not stored in any of the arrays.
        for (int i = -1; i < data.height + 1; i++)
        {
            for (int j = -1; j < data.width + 1; j++)
            {
                //產生物件
                GameObject draw = Instantiate(Resources.Load("_model/draw")) as GameObject;
                // These locals shadow the fields of the same names, so the arrays are reached
                // through this further down.
                GameObject mark = Instantiate(Resources.Load("_model/mark")) as GameObject;
                // The lock object is made from the mark prefab.
                GameObject m_lock = Instantiate(Resources.Load("_model/mark")) as GameObject;
                GameObject hint = Instantiate(Resources.Load("_model/hint")) as GameObject;
                //物件名稱
                draw.name = "draw " + i + " - " + j;
                m_lock.name = "lock " + i + " - " + j;
                mark.name = "mark " + i + " - " + j;
                hint.name = "hint " + i + " - " + j;
                //紀錄資訊
                if (i >= 0 && j >= 0 && i < data.height && j < data.width)
                {
                    // Inner cells keep the full cell value, not just its low four bits; ring cells
                    // get 0.
                    draw.GetComponent<DrawData>().data = data.data[i, j];
                }
                else
                {
                    draw.GetComponent<DrawData>().data = 0;
                }
                //設定位置
                draw.transform.position = new Vector3(-data.width / 2.0f + j + 0.5f, data.height / 2.0f - i - 0.5f - 0.5f, -1f);
                m_lock.transform.position = new Vector3(-data.width / 2.0f + j + 0.5f, data.height / 2.0f - i - 0.5f - 0.5f, -0.8f);
                mark.transform.position = new Vector3(-data.width / 2.0f + j + 0.5f, data.height / 2.0f - i - 0.5f - 0.5f, -0.6f);
                hint.transform.position = new Vector3(-data.width / 2.0f + j + 0.5f, data.height / 2.0f - i - 0.5f - 0.5f, -1.2f);
                //紀錄矩陣下標
                draw.GetComponent<DrawData>().i = i + 1;
                draw.GetComponent<DrawData>().j = j + 1;
                //加入陣列
                this.m_lock[i + 1, j + 1] = m_lock;
                this.mark[i + 1, j + 1] = mark;
                this.hint[i + 1, j + 1] = hint;
                //設定父物件
                draw.transform.parent = game.transform.Find("layer_draw").transform;
                m_lock.transform.parent = game.transform.Find("layer_lock").transform;
                mark.transform.parent = game.transform.Find("layer_mark").transform;
                hint.transform.parent = game.transform.Find("layer_hint").transform;
            }
        }

        // The built board starts at the scale at which the room fits the screen.
        main.transform.localScale = Vector3.one * Utils.MinScaleRoom(data.width, data.height);
        // Started by name, so the string must match the SaveImg method's name.
        StartCoroutine("SaveImg");
    }

    IEnumerator SaveImg()
    {
        // Waiting for the end of the frame lets this frame's rendering finish before the screen is
        // read.
        yield return new WaitForEndOfFrame();
        if (!save_img)
        {
            save_img = true;
            Texture2D tx = Global.getInst.getGameManager().share_img;
            // Copies the whole screen into share_img at offset 0,0, so the texture must be at
            // least Screen.width by Screen.height; Apply uploads the new pixels.
            tx.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            tx.Apply();

            // The Tutorial and ReadyGo components are switched on only after the capture has been
            // taken.
            Camera.main.GetComponent<Tutorial>().enabled = true;
            Camera.main.GetComponent<ReadyGo>().enabled = true;
        }
    }

    /// <summary>
    /// Builds a 4-bit mask for corner point (i, j) from up to four cells: top-left (i-1, j-1),
    /// top-right (i-1, j), bottom-left (i, j-1) and bottom-right (i, j), skipping any cell outside
    /// the room. A segment is set when either cell beside it does not link across it: 1 up, 2 left,
    /// 4 right, 8 down. For point (0,0) only cell (0,0) is checked, so a cell linking neither WEST
    /// nor NORTH gives 8 | 4 = 12.
    /// </summary>
    int GetWall(int i, int j)
    {
        int wall_index = 0;
        if (i - 1 >= 0 && j - 1 >= 0)
        {
            bool left_b = Utils.checkLink(floor[i - 1, j - 1].GetComponent<FloorData>().data, Def.MoveDir.EAST);
            if (!left_b) wall_index |= 1;
            bool up_b = Utils.checkLink(floor[i - 1, j - 1].GetComponent<FloorData>().data, Def.MoveDir.SOUTH);
            if (!up_b) wall_index |= 2;
        }
        if (i - 1 >= 0 && j >= 0 && j < data.width)
        {
            bool right_b = Utils.checkLink(floor[i - 1, j].GetComponent<FloorData>().data, Def.MoveDir.WEST);
            if (!right_b) wall_index |= 1;
            bool up_b = Utils.checkLink(floor[i - 1, j].GetComponent<FloorData>().data, Def.MoveDir.SOUTH);
            if (!up_b) wall_index |= 4;
        }
        if (i >= 0 && j - 1 >= 0 && i < data.height)
        {
            bool left_b = Utils.checkLink(floor[i, j - 1].GetComponent<FloorData>().data, Def.MoveDir.EAST);
            if (!left_b) wall_index |= 8;
            bool down_b = Utils.checkLink(floor[i, j - 1].GetComponent<FloorData>().data, Def.MoveDir.NORTH);
            if (!down_b) wall_index |= 2;
        }
        if (i >= 0 && j >= 0 && i < data.height && j < data.width)
        {
            bool right_b = Utils.checkLink(floor[i, j].GetComponent<FloorData>().data, Def.MoveDir.WEST);
            if (!right_b) wall_index |= 8;
            bool down_b = Utils.checkLink(floor[i, j].GetComponent<FloorData>().data, Def.MoveDir.NORTH);
            if (!down_b) wall_index |= 4;
        }
        return wall_index;
    }
}
