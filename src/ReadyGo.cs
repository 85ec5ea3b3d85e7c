/*
 * On start, spawns the prefab at _model/ready_go_ plus the current language, except in house 1
 * rooms 1, 2, 3, 6, 29 and 30, where nothing is spawned.
 */
using UnityEngine;

public class ReadyGo : MonoBehaviour {

	void Start () {

		if(Global.getInst.getGameManager().getHouse()==1 && 
			(Global.getInst.getGameManager().getRoom()==1 
			|| Global.getInst.getGameManager().getRoom()==2
			|| Global.getInst.getGameManager().getRoom()==3
			|| Global.getInst.getGameManager().getRoom()==6
			|| Global.getInst.getGameManager().getRoom()==29
			|| Global.getInst.getGameManager().getRoom()==30)){
			return;
		}
		
		Instantiate(Resources.Load("_model/ready_go_"+Global.getLanguage()));
	}
	
}
