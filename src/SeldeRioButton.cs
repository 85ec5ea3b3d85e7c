/*
 * Opens a store search URL with the system handler when the object is clicked.
 */
using UnityEngine;

public class SeldeRioButton : MonoBehaviour {
    private void OnMouseUpAsButton() {
        Application.OpenURL("market://search?q=pub:SELDERIO");
    }
}
