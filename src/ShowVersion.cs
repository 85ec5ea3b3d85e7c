using UnityEngine;

public class ShowVersion : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Writes "v" plus the bundle version into this object's TextMesh.
		GetComponent<TextMesh>().text = "v" + CurrentBundleVersion.version;
	}
}
