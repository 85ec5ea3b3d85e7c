/*
 * Shows exactly one of the not_init, login or logout children, according to whether the SDK is
 * ready and the user is logged in.
 */
using UnityEngine;

public class FbLoginButton : MonoBehaviour {
    /// <summary>
    /// When false, the logout child is never touched, so a logged-in state leaves the child
    /// visibility unchanged.
    /// </summary>
    public bool logout = true;

    // Use this for initialization
    void Start () {
        UpdateLogin();
    }

    public void UpdateLogin() {
        // Button press state is reset before visibility changes, so a reshown button does not
        // start out pressed.
        transform.Find("login").GetComponent<ButtonOP>().press = false;
        transform.Find("login").GetComponent<ButtonOP>().ClearStage();
        if (logout) {
            transform.Find("logout").GetComponent<ButtonOP>().press = false;
            transform.Find("logout").GetComponent<ButtonOP>().ClearStage();
        }

        if (!FBInit.fb_init) {
            transform.Find("not_init").gameObject.SetActive(true);
            transform.Find("login").gameObject.SetActive(false);
            if (logout) {
                transform.Find("logout").gameObject.SetActive(false);
            }
        } else if (!FB.IsLoggedIn) {
            transform.Find("not_init").gameObject.SetActive(false);
            transform.Find("login").gameObject.SetActive(true);
            if (logout) {
                transform.Find("logout").gameObject.SetActive(false);
            }
        } else if (logout) {
            transform.Find("not_init").gameObject.SetActive(false);
            transform.Find("login").gameObject.SetActive(false);
            transform.Find("logout").gameObject.SetActive(true);
        }
    }
}
