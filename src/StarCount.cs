using UnityEngine;

public class StarCount : MonoBehaviour {

	// Use this for initialization
	void Start () {
		UpdateStar();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Update does nothing, so call this after the star total changes.
	/// </summary>
	public void UpdateStar() {
		GetComponent<TextMesh>().text = Utils.getGameData().star.ToString();
	}
}
