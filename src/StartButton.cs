/*
 * Clicking swaps the camera's main menu for the login menu.
 */
using UnityEngine;

public class StartButton : MonoBehaviour {
	void OnMouseUpAsButton() {
		Camera.main.transform.Find("login_menu").gameObject.SetActive(true);
		Camera.main.transform.Find("main_menu").gameObject.SetActive(false);
	}
}
