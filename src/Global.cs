/*
 * Keeps one shared instance that builds and owns every manager, passes per-frame and scene-load
 * calls to some of them, and offers Android package checks and the UI language. The static
 * constructor runs init once, before any member is first used.
 */
using UnityEngine;
using dml;

public class Global  {
	/// <summary>
	/// The field initializer creates the instance before the static constructor calls init on it.
	/// </summary>
	private static Global inst_ = new Global();
	public static Global getInst
	{
		get { return inst_; }
	}


	ControllerManager control_mgr_ = new ControllerManager();
	SceneManager scene_mgr_ = new SceneManager();
	UIManager ui_mgr_ = new UIManager();
	EffectManager effect_mgr_ = new EffectManager();
	SoundManager sound_mgr_ = new SoundManager();
	GameManager game_mgr_ = new GameManager();
	ScoreData	score_data_ = new ScoreData();

	AndroidJavaClass utils;
	AndroidJavaObject activity;

	public ControllerManager getControllerManager() {
		return control_mgr_; 
	}

	public SceneManager getSceneManager() {
		return scene_mgr_; 
	}


	public UIManager getUIManager() {
		return ui_mgr_; 
	}

	public EffectManager getEffectManager() {
		return effect_mgr_; 
	}

	public SoundManager getSoundManager() {
		return sound_mgr_; 
	}

	public GameManager getGameManager() {
		return game_mgr_; 
	}

	public ScoreData getScoreData() {
		return score_data_;
	}

	public float main_width_ = 720f;
	public float main_height_ = 1280f;

	/// <summary>
	/// Asks a Java helper class, using the current Unity activity as context, whether a package is
	/// installed.
	/// </summary>
	public bool isPackageInstalled(string package) {
		AndroidJavaClass pkgClass = getPackageUtils();
		AndroidJavaObject contextClass = getActivity();
		return pkgClass.CallStatic<bool>("isPackageInstalled", contextClass, package);
	}

	/// <summary>
	/// The Java class handle and the activity are made once and then kept.
	/// </summary>
	public AndroidJavaClass getPackageUtils() {
		if(utils == null) {
			utils = new AndroidJavaClass("com.selderio.PackageUtils");
		}
		return utils;
	}

	public AndroidJavaObject getActivity() {
		if(activity == null) {
			AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		}
		return activity;
	}
				

	/// <summary>
	/// Managers start in a fixed order: UI, controller, scene, effect, sound, game, then score.
	/// </summary>
	private void init()
	{
		ui_mgr_.init();
		control_mgr_.init();
		scene_mgr_.init();
		effect_mgr_.init();
		sound_mgr_.init();
		game_mgr_.init();
		score_data_.init();
	}

	/// <summary>
	/// Only the controller, scene and effect managers get per-frame updates.
	/// </summary>
	public void Update()
	{
		control_mgr_.update();
		scene_mgr_.update();
		effect_mgr_.update();
	}

	public void OnGUI()
	{
	}

	public void wasLoad()
	{
		scene_mgr_.wasLoad();
	}

	/// <summary>
	/// Language cached for the session; null means not yet decided.
	/// </summary>
	static string language = null;

	static Global()
	{
		getInst.init();
	}

	/// <summary>
	/// Changes the cached value only; it is not written to PlayerPrefs.
	/// </summary>
	public static void setLanguage(string l) {
		language = l;
	}

	/// <summary>
	/// A saved choice wins; otherwise the first two letters of the system language are used,
	/// keeping "th" and mapping every other language to "en".
	/// </summary>
	public static string getLanguage()
	{
		if(language == null) {
			if(PlayerPrefs.HasKey("language")) {
				language = PlayerPrefs.GetString("language", "en");
			} else {
				string l = dml.Native.GetSystemLanguage();
				l = l.Substring(0,2);
				if(l == "th") {
					language = l;
				} else {
					language = "en";
				}
			}
		} 
		return language;
	}
}
