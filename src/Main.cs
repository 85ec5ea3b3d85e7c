/*
 * Forwards Unity's per-frame, GUI and level-loaded callbacks to the Global singleton.
 */
using UnityEngine;

public class Main : MonoBehaviour {
	void Update () {
		Global.getInst.Update();
	}
	void OnGUI() {
		Global.getInst.OnGUI();
	}
	void OnLevelWasLoaded() {
		Global.getInst.wasLoad();
	}
}
