/*
 * Writes the price that dml.IAP gives for product_id into this object's TextMesh.
 */
using UnityEngine;

public class Price : MonoBehaviour {
    public string product_id = string.Empty;

	// Use this for initialization
	void Start () {
        transform.GetComponent<TextMesh>().text =
            dml.IAP.instance.GetProductDetails(product_id).price;
    }
}
