/*
 * Handles clicks on menu buttons, with each instance's stage field choosing the action. Play sends
 * first-time players to the login menu or the house map, and resumes the saved house and room for
 * returning players. The login button requests permissions through the Facebook SDK. Other buttons
 * switch menus, open store or page links, share text and send analytics events. PlayerPrefs keys
 * such as first_play, tutorial, curHouse, curRoom and user_friends_permission carry state between
 * these paths.
 */
using UnityEngine;
using Facebook;

public class MainMenu : MonoBehaviour {
	public ButtonStage stage = ButtonStage.PLAY;
	private bool call;

	public enum ButtonStage {
		PLAY,
		FB_LOGIN,
		GUEST,
		MAP,
		SOCIAL,
		BACK,
		ACHIEVEMENT,
		RATE_US,
		OTHER_GAME,
		INVITE,
		FACEBOOK_PAGE
	}

	void OnMouseUpAsButton() {
		if(stage == ButtonStage.PLAY) {
			// A first-time player gets the tutorial flag and, if not logged in, the login menu.
			if(PlayerPrefs.GetInt("first_play", 0) == 0) {
				PlayerPrefs.SetInt("tutorial", 1);
				if(!FB.IsLoggedIn) {
					Camera.main.transform.Find("login_menu").gameObject.SetActive(true);
					Camera.main.transform.Find("main_menu").gameObject.SetActive(false);
				} else {
					GoToMap();
				}
			} else {
				CheckFacebookPermission();
				int house = PlayerPrefs.GetInt("curHouse", 0);
				int room = PlayerPrefs.GetInt("curRoom", 0);
				// A zero house or room means there is no saved position, so the map is loaded and
				// the button reset below is skipped.
				if(house == 0 || room == 0) {
					GoToMap();
					return;
				}
				// Room status 1 is moved up to 2 when the saved room is resumed. Room saves are
				// indexed from 0 while saved room numbers start at 1.
				if(Global.getInst.getGameManager().getHouseSave(house).getRoomSave(room - 1) == 1)
					Global.getInst.getGameManager().getHouseSave(house).setRoomSave(room - 1, 2);
				Global.getInst.getGameManager().setHouse(house);
				Global.getInst.getGameManager().setRoom(room);
				Global.getInst.getSceneManager().loadScene("MainGame");
			}
		} else if(stage == ButtonStage.FB_LOGIN) {
			// call blocks a second login request until LoginCallback clears it.
			if(FBInit.fb_init && !call) {
				call = true;
				FB.Login("email,user_friends,publish_actions", LoginCallback);
			}
		} else if(stage == ButtonStage.GUEST || stage == ButtonStage.MAP) {
			if(stage == ButtonStage.MAP) CheckFacebookPermission();
			
			if(PlayerPrefs.GetInt("first_play", 0) == 0) PlayerPrefs.SetInt("tutorial", 1);
			GoToMap();
		} else if(stage == ButtonStage.SOCIAL) {
			Camera.main.transform.Find("social_menu").gameObject.SetActive(true);
			Camera.main.transform.Find("main_menu").gameObject.SetActive(false);
		} else if(stage == ButtonStage.BACK) {
			Camera.main.transform.Find("social_menu").gameObject.SetActive(false);
			Camera.main.transform.Find("main_menu").gameObject.SetActive(true);
		} else if(stage == ButtonStage.ACHIEVEMENT) {
			
		} else if(stage == ButtonStage.RATE_US) {
			Analytics.getTracker().sendEvent("rate_us", "rate_us", string.Empty);
			Application.OpenURL("market://details?id=com.selderio.LineMaid");
		} else if(stage == ButtonStage.OTHER_GAME) {
			Analytics.getTracker().sendEvent("more_games", "more_games", string.Empty);
			Application.OpenURL("market://search?q=pub:SELDERIO");
		} else if(stage == ButtonStage.INVITE) {
			Analytics.getTracker().sendEvent("tell_friend", "tell_friend", string.Empty);
			if(Global.getLanguage() == "th") dml.Native.ShareText("กำลังเล่นเกมใหม่สนุกดี ลองเล่นดูดิ กดลิงค์นี้นะ http://linemaid.example", "เจอเกมใหม่สนุกดี!!", "แชร์");
			else dml.Native.ShareText("I'm playing now, kinda like it. Try it yourself http://linemaid.example", "I found new awesome puzzle game!!", "Share");
		} else if(stage == ButtonStage.FACEBOOK_PAGE) {
			Analytics.getTracker().sendEvent("facebook_page", "facebook_page", string.Empty);
			// The page app link is opened first. The web link follows when at most one second of
			// level time separates the two time reads.
			float startT = Time.timeSinceLevelLoad;
			Application.OpenURL("fb://page/100000000000001");
			if (Time.timeSinceLevelLoad - startT <= 1)
				Application.OpenURL("https://www.facebook.com/100000000000001");
		}
		// Resets the button after every branch except the early return to the map.
		gameObject.transform.GetComponent<ButtonOP>().press = false;
		gameObject.transform.GetComponent<ButtonOP>().ClearStage();
	}

	/// <summary>
	/// Clears call whatever the result. On success it records the permission flag, loads the map
	/// and fetches user data.
	/// </summary>
	private void LoginCallback(FBResult result) {
		call = false;
		if (result.Error == null && FB.IsLoggedIn) {
			PlayerPrefs.SetInt("user_friends_permission", 1);
			GoToMap();
			Utils.GetUserData();
		}
	}

	/// <summary>
	/// Loads the house map and raises the first house's _stat and _1 keys from 0 to 1, leaving any
	/// other value untouched.
	/// </summary>
	private void GoToMap() {
		Global.getInst.getSceneManager().loadScene("HouseSelectMenu");
		if(PlayerPrefs.GetInt(Global.getInst.getGameManager().house_data[0].getName() + "_stat", 0) == 0)
			PlayerPrefs.SetInt(Global.getInst.getGameManager().house_data[0].getName() + "_stat", 1);
		if(PlayerPrefs.GetInt(Global.getInst.getGameManager().house_data[0].getName() + "_1", 0) == 0)
			PlayerPrefs.SetInt(Global.getInst.getGameManager().house_data[0].getName() + "_1", 1);
	}

	/// <summary>
	/// Asks for the extra permissions only when logged in and the flag is still 0. The flag is set
	/// only when the callback reports no error.
	/// </summary>
	private void CheckFacebookPermission() {
		if(FB.IsLoggedIn && PlayerPrefs.GetInt("user_friends_permission", 0) == 0) {
			FB.Login("user_friends,publish_actions", GetMorePermissionCallback);
		}
	}

	private void GetMorePermissionCallback(FBResult result) {
		if(result.Error == null) {
			PlayerPrefs.SetInt("user_friends_permission", 1);
		}
	}
}
