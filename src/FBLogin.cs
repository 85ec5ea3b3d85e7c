/*
 * Clicking toggles login: a login request while logged out, and otherwise logout plus a reset of
 * the stored user data.
 */
using UnityEngine;

public class FBLogin : MonoBehaviour {
    private bool call;

	private void OnMouseUpAsButton() {
		if (!FBInit.fb_init)
			return;

		// The call flag blocks a second login request while one is pending. The wait indicator
		// covers that period.
		if (!FB.IsLoggedIn && !call) {
            call = true;
            Camera.main.transform.Find("wait").gameObject.SetActive(true);

			FB.Login("email,user_friends,publish_actions", LoginCallback);
		} else {
            FB.Logout();

            transform.parent.GetComponent<FbLoginButton>().UpdateLogin();

            Utils.SetUserPic(Utils.default_user_pic);
            Utils.SetUserFirstName(Utils.default_user_name);

            PlayerPrefs.SetString("user_id", string.Empty);
            PlayerPrefs.SetString("user_name", "Guest");
        }
	}

	/// <summary>
	/// On success the wait indicator is shown again, the friends permission flag is saved, and
	/// Utils.GetUserData loads the user's details.
	/// </summary>
	private void LoginCallback(FBResult result) {
        call = false;
        Camera.main.transform.Find("wait").gameObject.SetActive(false);

		if (result.Error == null) {
			if (FB.IsLoggedIn) {
                Camera.main.transform.Find("wait").gameObject.SetActive(true);

                PlayerPrefs.SetInt("user_friends_permission", 1);

                transform.parent.GetComponent<FbLoginButton>().UpdateLogin();

                Utils.GetUserData();
			}
		}
	}
}
