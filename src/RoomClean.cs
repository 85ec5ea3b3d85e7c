/*
 * On start, shows the sprite for the current room's star rating; star is 1-based, so star 1 picks
 * star_sp[0].
 */
using UnityEngine;

public class RoomClean : MonoBehaviour {

	void Start () {
		int star = Global.getInst.getGameManager().house_data[Global.getInst.getGameManager().getHouse()-1].getRoom(Global.getInst.getGameManager().getRoom()).star;
		transform.Find("res_b_num").GetComponent<SpriteRenderer>().sprite = Global.getInst.getGameManager().stage.star_sp[star-1];
	}
	
	void Update () {
	
	}
}
