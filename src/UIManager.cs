using dml;
using UnityEngine;

public class UIManager {

	// Use this for initialization
	public void init () {
	}
}
