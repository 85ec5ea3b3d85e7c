/*
 * Fills the game manager's house list with the seven house data objects in order, so house id n
 * sits at index n-1 as other code reads it; each Start appends all seven again.
 */
using UnityEngine;

public class HouseInit : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Global.getInst.getGameManager().house_data.Add(new House1DB());
		Global.getInst.getGameManager().house_data.Add(new House2DB());
		Global.getInst.getGameManager().house_data.Add(new House3DB());
		Global.getInst.getGameManager().house_data.Add(new House4DB());
		Global.getInst.getGameManager().house_data.Add(new House5DB());
		Global.getInst.getGameManager().house_data.Add(new House6DB());
		Global.getInst.getGameManager().house_data.Add(new House7DB());
	}
}
