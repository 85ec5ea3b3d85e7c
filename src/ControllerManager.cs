using UnityEngine;

public class ControllerManager {

	// Use this for initialization
	public void init () {
	}

	public void update () {
	}

	/// <summary>
	/// Called after each scene load.
	/// </summary>
	public void setupControl () {
	}
}
