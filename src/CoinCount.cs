using UnityEngine;

public class CoinCount : MonoBehaviour {

	// Use this for initialization
	void Start () {
		UpdateCoin();
	}

	/// <summary>
	/// Call this after the gold total changes.
	/// </summary>
	public void UpdateCoin() {
		GetComponent<TextMesh>().text = Utils.getGameData().gold.ToString();
	}
}
