/*
 * Clicking this object tells the game manager to reset the player's data.
 */
using UnityEngine;

public class ResetGame : MonoBehaviour {
	void OnMouseUpAsButton(){
		Global.getInst.getGameManager().ResetPlayerData();
	}
}
