using UnityEngine;

/// <summary>
/// A picture quad: shows a texture at the scale _W by _H.
/// </summary>
public class ClipMesh : MonoBehaviour {
	public float _W = 1f;
	public float _H = 1f;

	public void UpdateTexture(Texture tx) {
		GetComponent<Renderer>().material.mainTexture = tx;
		transform.localScale = new Vector3(_W, _H, transform.localScale.z);
	}
}
