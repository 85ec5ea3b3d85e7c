/*
 * Every frame, puts the houseSprite entry at index house onto this object's SpriteRenderer.
 */
using UnityEngine;

public class HouseSpriteControll : MonoBehaviour {

	public Sprite[] houseSprite;
	
	public int house;

	private SpriteRenderer housePix;
	
	void Start () {
		housePix = GetComponent<SpriteRenderer>();
	}
	
	void Update () {
		housePix.sprite = houseSprite[house];
	}
}
