using UnityEngine;

/// <summary>
/// A room theme prefab's art, read by MakeStage. line, del, mark, m_lock and right are indexed by
/// link bits; floor holds the outer ring and two inner tiles; short_line holds two textures.
/// </summary>
public class RoomTheme : MonoBehaviour {
	public Sprite[] wall;
	public Sprite[] wrong;
	public Sprite[] line;
	public Sprite[] del;
	public Sprite[] mark;
	public Sprite[] m_lock;
	public Sprite[] right;
	public Sprite[] star;
	public Sprite[] floor;
	public Texture[] short_line;
	public Sprite full;
	public Sprite hilight;
}
