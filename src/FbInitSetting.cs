/*
 * After SDK init, refreshes the settings panel's name, picture and login button. Each lookup is
 * null-checked because the panel may be absent from the scene.
 */
using UnityEngine;

public class FbInitSetting : MonoBehaviour {
    void OnFBInitCompleted() {
        if(Camera.main.transform.Find("setting") != null) {
            if (Camera.main.transform.Find("setting").GetComponent<FacebookData>() != null) {
                Camera.main.transform.Find("setting").GetComponent<FacebookData>().UpdateName();
                Camera.main.transform.Find("setting").GetComponent<FacebookData>().UpdatePic();
            }

            if (Camera.main.transform.Find("setting").Find("button") != null && Camera.main.transform.Find("setting").Find("button").GetComponent<FbLoginButton>() != null) {
                Camera.main.transform.Find("setting").Find("button").GetComponent<FbLoginButton>().UpdateLogin();
            }
        }
    }
}
