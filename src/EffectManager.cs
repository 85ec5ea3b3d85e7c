using UnityEngine;

public class EffectManager {

	// Use this for initialization
	public void init () {
	}

	public void update () {
	}

	/// <summary>
	/// Called before a scene change.
	/// </summary>
	public void clear () {
	}
}
