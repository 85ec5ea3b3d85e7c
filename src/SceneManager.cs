/*
 * Tracks the loaded scene by mapping Unity level names to SceneType values. init fills the name
 * table and runs the post-load setup, which stores the current scene, sets up controls and starts
 * the game in MainGame. setCurrentScene runs only through init and wasLoad, so the stored scene
 * stays the old one until wasLoad is called after a new level loads. loadScene clears effects
 * before requesting the level.
 */
using UnityEngine;

public class SceneManager {

	private SceneType current_scene_type_;
	private string current_scene_name_ = string.Empty;

	/// <summary>
	/// Indexed by SceneType; MAX only sizes the table and is not a scene.
	/// </summary>
	private string[] all_scene_name_ = new string[(int)SceneType.MAX];

	public enum SceneType{
		START_GAME,
		HOUSE_SELECT,
		ROOM_SELECT,
		MAIN_GAME,
		HOUSE_SELECT_MENU,
		LANGUAGE,
		MAX
	}

//Public
	public string getCurrentSceneName(){
		return current_scene_name_;
	}

	public SceneType getCurrentSceneType(){
		return current_scene_type_;
	}

	public void init(){
		all_scene_name_[(int)SceneType.START_GAME] = "StartGame";
		all_scene_name_[(int)SceneType.HOUSE_SELECT] = "HouseSelect";
		all_scene_name_[(int)SceneType.ROOM_SELECT] = "RoomSelect";
		all_scene_name_[(int)SceneType.MAIN_GAME] = "MainGame";
		all_scene_name_[(int)SceneType.HOUSE_SELECT_MENU] = "HouseSelectMenu";
		all_scene_name_[(int)SceneType.LANGUAGE] = "Language";

		loadSceneInit();
	}

	private void loadSceneInit(){
		setCurrentScene();

		Global.getInst.getControllerManager().setupControl();

		if(Global.getInst.getSceneManager().current_scene_type_ == SceneType.MAIN_GAME){
			Global.getInst.getGameManager().StartGame();
		}
	}

	private void loadSceneClear(){
		Global.getInst.getEffectManager().clear();
	}

	public void loadScene(string scene_name){
		loadSceneClear();
		// Application.LoadLevel completes on a later frame, so the stored scene name is not
		// changed here.
		Application.LoadLevel(scene_name);
	}

	public void wasLoad(){
		loadSceneInit();
	}

	private void setCurrentScene(){
		current_scene_name_ = Application.loadedLevelName;
		current_scene_type_ = getSceneType(current_scene_name_);
	}

	/// <summary>
	/// Returns MAX for any name not in the table, so getCurrentSceneType can report MAX.
	/// </summary>
	private SceneType getSceneType(string name){
		for(int i = 0; i<(int)SceneType.MAX; ++i){
			if(name == all_scene_name_[i]){
				return (SceneType)i;
			}
		}

		return SceneType.MAX;
	}

	public void update(){
	}

	/// <summary>
	/// These checks compare stored names against the table, so they only match after init has
	/// filled it.
	/// </summary>
	public bool isSceneStartGame(){
		return (current_scene_name_ == all_scene_name_[(int)SceneType.START_GAME]);
	}

	public bool isSceneHouseSelect(){
		return (current_scene_name_ == all_scene_name_[(int)SceneType.HOUSE_SELECT]);
	}

	public bool isSceneRoomSelect(){
		return (current_scene_name_ == all_scene_name_[(int)SceneType.ROOM_SELECT]);
	}

	public bool isSceneMainGame(){
		return (current_scene_name_ == all_scene_name_[(int)SceneType.MAIN_GAME]);
	}

	public bool isSceneHouseSelectMenu(){
		return (current_scene_name_ == all_scene_name_[(int)SceneType.HOUSE_SELECT_MENU]);
	}
	public bool isSceneLanguage(){
		return (current_scene_name_ == all_scene_name_[(int)SceneType.LANGUAGE]);
	}
}
