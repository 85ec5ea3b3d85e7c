/*
 * A language button saves its own object name as the language and loads StartGame; a select button
 * opens the Language scene instead.
 */
using UnityEngine;

public class LanguageSelect : MonoBehaviour {
	public bool select;

	void OnMouseUpAsButton() {
		if(select) {
			Global.getInst.getSceneManager().loadScene("Language");
		} else {
			PlayerPrefs.SetString("language", transform.name);
			Global.setLanguage(transform.name);
			Global.getInst.getSceneManager().loadScene("StartGame");
		}
	}
}
