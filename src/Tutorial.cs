/*
 * Shows tutorial hints based on the stage set on this component and the saved counter "tutorial",
 * which reads as 1 when unset. Start tests the branches in order and runs only the first match.
 * The house-select and room-select steps move the counter from 1 up to 4, so each runs once. Rule
 * and play steps spawn hint prefabs for chosen rooms of house 1, and MISS_STEP removes the
 * pointer.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {

	public enum TutorialStage {
		NONE,
		HOUSE_SELECT,
		ROOM_SELECT,
		RULE,
		PLAY,
		MISS_STEP,
	};
	public TutorialStage stage;

	// Use this for initialization
	public void Start () {
		// The counter is saved before spawning, so the next visit takes the following branch
		// instead of repeating this one. The pointer is renamed "point" so that the second branch
		// and MISS_STEP can find it by name.
		if(stage == TutorialStage.HOUSE_SELECT && PlayerPrefs.GetInt("tutorial", 1) == 1){
			PlayerPrefs.SetInt("tutorial", 2);
			GameObject point = Object.Instantiate(Resources.Load("_model/point")) as GameObject;
			point.name = "point";
			point.transform.position = new Vector3(0, 3.5f, -1);

			Camera.main.transform.Find("main_menu").Find("left").Find("intermediate_tuto").gameObject.SetActive(true);
			Camera.main.transform.Find("main_menu").Find("right").Find("beginner_tuto").gameObject.SetActive(true);
		}else if(stage == TutorialStage.HOUSE_SELECT && PlayerPrefs.GetInt("tutorial", 1) == 2) {
			PlayerPrefs.SetInt("tutorial", 3);
			GameObject point = GameObject.Find("point");
			if(point != null) {
				point.transform.position = new Vector3(-0.4f, 2.5f, -1);
			}
			Camera.main.transform.Find("novice").Find("2_tuto").gameObject.SetActive(true);
			Camera.main.transform.Find("novice").Find("3_tuto").gameObject.SetActive(true);
		}else if(stage == TutorialStage.ROOM_SELECT && PlayerPrefs.GetInt("tutorial", 1) == 3) {
			PlayerPrefs.SetInt("tutorial", 4);
			GameObject point = Object.Instantiate(Resources.Load("_model/point")) as GameObject;
			// Places this pointer 0.9 to the right of and 0.7 above map slot "1", at the same z of
			// -1 as the other pointers.
			point.transform.position = new Vector3(GameObject.Find("map").transform.Find("1").transform.position.x + 0.9f, GameObject.Find("map").transform.Find("1").transform.position.y + 0.7f, -1);
		}else if(stage == TutorialStage.RULE && Global.getInst.getGameManager().getHouse() == 1 && Global.getInst.getGameManager().getRoom() == 1) {
			Object.Instantiate(Resources.Load("_model/rule"));
		}else if(stage == TutorialStage.PLAY && Global.getInst.getGameManager().getHouse() == 1 && Global.getInst.getGameManager().getRoom() == 1) {
			Object.Instantiate(Resources.Load("_model/point_move"));
		}else if(stage == TutorialStage.PLAY && Global.getInst.getGameManager().getHouse() == 1 && Global.getInst.getGameManager().getRoom() == 2) {
			Object.Instantiate(Resources.Load("_model/delete"));
		}else if(stage == TutorialStage.PLAY && Global.getInst.getGameManager().getHouse() == 1 && Global.getInst.getGameManager().getRoom() == 3) {
			Object.Instantiate(Resources.Load("_model/reset"));
		}else if(stage == TutorialStage.PLAY && Global.getInst.getGameManager().getHouse() == 1 && Global.getInst.getGameManager().getRoom() == 6) {
			Object.Instantiate(Resources.Load("_model/multiline"));
		}else if(stage == TutorialStage.PLAY && Global.getInst.getGameManager().getHouse() == 1 && Global.getInst.getGameManager().getRoom() == 29) {
			Object.Instantiate(Resources.Load("_model/lock"));
		}else if(stage == TutorialStage.PLAY && Global.getInst.getGameManager().getHouse() == 1 && Global.getInst.getGameManager().getRoom() == 30) {
			Object.Instantiate(Resources.Load("_model/maid_hint"));
		}else if(stage == TutorialStage.MISS_STEP) {
			GameObject point = GameObject.Find("point");
			if(point != null) {
				Object.Destroy(point);
			}
		}else{
			// Any combination that matches nothing, including a counter already past 3, sets stage
			// to NONE. Calling the public Start again then lands here and does nothing.
			stage = TutorialStage.NONE;
		}
	}
}
