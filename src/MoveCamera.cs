/*
 * Pans its parent when the mouse or a single finger drags, clamped to a box taken from the objects
 * tagged BottomLeft and TopRight. It can also move a sky object along with it at a slower rate.
 * Update keeps recording the pointer position and the parent position, and OnMouseDrag offsets the
 * parent from those recorded values.
 */
using UnityEngine;

public class MoveCamera : MonoBehaviour {
    Vector3 old, old_sky;
    Vector3 mouse_pos;
    float max_x, min_x;
    float max_y, min_y;
    public bool fix_x;
    public bool auto_camera;
    public bool sky;
    GameObject s;

	// Use this for initialization
	void Start () {
        //左下
        GameObject bl=GameObject.FindWithTag("BottomLeft");
        //右上
        GameObject tr=GameObject.FindWithTag("TopRight");

        // Unless fix_x is set, the box is shrunk by the world position of the screen's top-right
        // corner at start, which is used as the half-size of the view; with fix_x the tagged
        // positions are used as the bounds directly.
        if (!fix_x)
        {
            //取得game view大小
            Vector3 view_scale = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0));

            //運算
            max_x = tr.transform.position.x - view_scale.x;
            min_x = bl.transform.position.x + view_scale.x;
            max_y = tr.transform.position.y - view_scale.y;
            min_y = bl.transform.position.y + view_scale.y;
        }
        else
        {
            max_x = tr.transform.position.x;
            min_x = bl.transform.position.x;
            max_y = tr.transform.position.y;
            min_y = bl.transform.position.y;
        }

        if (sky)
            s = GameObject.Find("sky");
    }
	
	// Update is called once per frame
	void Update () {
        // Two or more touches are ignored here and in OnMouseDrag.
        if (Input.touchCount > 1) return;
        //紀錄起始位置
        mouse_pos = Input.mousePosition;
        old.x = transform.parent.position.x;
        old.y = transform.parent.position.y;

        if (sky)
        {
            //紀錄起始位置
            old_sky.y = s.transform.position.y;
        }
    }

    //鼠標或手指拖動
    public void OnMouseDrag()
    {
        if (Input.touchCount > 1) return;
        if (auto_camera)
        {
            GameObject.Find("map").GetComponent<CameraToHouse>().FreeCamera();
        }
        //目前位置
        Vector3 cur = Input.mousePosition;
        //計算差值
        float differX = cur.x - mouse_pos.x;
        // Every 64 screen pixels move one world unit, in the opposite direction to the pointer: a
        // 128-pixel drag to the right moves the parent 2 units left before clamping.
        float differY = cur.y - mouse_pos.y;
        
        //設定移動目標
        float x = old.x - differX / 64.0f;
        float y = old.y - differY / 64.0f;
        //過濾X軸溢出
        if (x < min_x)
            x = min_x;
        else if (x > max_x)
            x = max_x;
        //過濾Y軸溢出
        if (y < min_y)
            y = min_y;
        else if (y > max_y)
            y = max_y;
        //設定座標
        transform.parent.position = new Vector3(x, y, transform.parent.position.z);

        if (sky)
        {
            // The sky moves 0.9 times as far as the parent on y, and its upper limit is 0.9 of
            // max_y.
            float s_y = old_sky.y - 0.9f * differY / 64.0f;
            if (s_y < min_y)
                s_y = min_y;
            else if (s_y > max_y * 0.9f)
                s_y = max_y * 0.9f;
            s.transform.position = new Vector3(s.transform.position.x, s_y, s.transform.position.z);
        }
    }
}
