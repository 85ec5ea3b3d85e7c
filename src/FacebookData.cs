/*
 * Fills the name text and user picture from stored user data when logged in, and from defaults
 * otherwise.
 */
using UnityEngine;

public class FacebookData : MonoBehaviour {
    // Use this for initialization
	void Start () {
        UpdateName();
        UpdatePic();

		// A fresh picture is requested only when the SDK is ready and logged in.
		if (FBInit.fb_init && FB.IsLoggedIn) {
            Utils.getUserPicture();
        }
	}

    public void UpdateName() {
        if (FB.IsLoggedIn) {
            transform.Find("name").GetComponent<TextMesh>().text = Utils.GetUserFirstName();
        } else {
            transform.Find("name").GetComponent<TextMesh>().text = Utils.default_user_name;
        }
    }

    public void UpdatePic() {
        if (FB.IsLoggedIn) {
            transform.Find("user_pic").GetComponent<ClipMesh>().UpdateTexture(Utils.GetUserPic());
        } else {
            transform.Find("user_pic").GetComponent<ClipMesh>().UpdateTexture(Utils.default_user_pic);
        }
    }
}
