using System;
using UnityEngine;
using Xunit;

public class SocialTests : GameTest {
	const string Set = Cam + "setting/";

	static void SignInAs(string id, string name) {
		Environment.SetEnvironmentVariable("FB_USER_ID", id);
		Environment.SetEnvironmentVariable("FB_USER_NAME", name);
	}

	static Texture Pic(string path) {
		return Obj(path).GetComponent<MeshRenderer>().material.mainTexture;
	}

	static bool posted;

	/// <summary>
	/// Friends 5106…5101 sign in from the settings and replay a cleared room, which posts their
	/// stars, 9000001…9000006 ("Christopher" is 5104). The graph stays for the other tests.
	/// </summary>
	static void PostFriends() {
		for(int i = 6; i >= 1 && !posted; i--) {
			SignInAs("510" + i, i == 4 ? "Christopher" : "F510" + i);
			Utils.setGameData(9000007 - i, 0);
			Game.getHouseSave(1).setRoomSave(0, 3);
			// Each sign-in is a new run of the game, with no ranked score yet.
			Game.high_star = 0;
			Do("load StartGame");
			Do("click " + Set + "button/login");
			PlayRoom(1, 1);
			Drag(SolutionPath(Game.data));
			Do("frames 40");
			FB.Logout();
		}
		posted = true;
		Do("load StartGame");
	}

	/// <summary>The five rows of the start screen's score board as "name score".</summary>
	static string[] Board() {
		string[] rows = new string[5];
		for(int i = 0; i < 5; i++) {
			string r = Cam + "score/bottom/" + (i + 1) + "/";
			rows[i] = Text(r + "name") + " " + Text(r + "score");
		}
		return rows;
	}

	/// <summary>Facebook sign-in — login fills name and picture and switches to logout; logout puts the guest back.</summary>
	[Fact]
	public void SignInAndOutSwitchTheSettingsPanel() {
		SignInAs("401", "Alice");
		Assert.True(Shown(Set + "button/login") && !Shown(Set + "button/logout"));
		Do("click " + Set + "button/login");
		Assert.True(FB.IsLoggedIn);
		Assert.True(Shown(Set + "button/logout") && !Shown(Set + "button/login"));
		Assert.Equal("Alice", Text(Set + "name"));
		Assert.Equal(128, Pic(Set + "user_pic").width);
		Assert.False(Shown(Cam + "wait"));
		// A reply that arrives once a scene without the settings panel is loaded.
		Do("load HouseSelectMenu");
		Utils.SetUserFirstName("Alice");
		Utils.SetUserPic(Utils.GetUserPic());
		Do("load StartGame");
		Assert.Equal("Alice", Text(Set + "name"));
		Do("click " + Set + "button/logout");
		Assert.False(FB.IsLoggedIn);
		Assert.True(Shown(Set + "button/login") && !Shown(Set + "button/logout"));
		Assert.Equal("Guest", Text(Set + "name"));
		Assert.Equal("facebook", Pic(Set + "user_pic").name);
	}

	/// <summary>Signing in from the login menu records the extra permissions; they are asked again only when missing, and never when signed out.</summary>
	[Fact]
	public void ExtraPermissionIsAskedOnlyWhenMissing() {
		SignInAs("411", "Bob");
		Do("click " + Cam + "main_menu/play");
		Do("click " + Cam + "login_menu/fb_login");
		Assert.Equal("HouseSelectMenu", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("user_friends_permission"));
		PlayerPrefs.SetInt("first_play", 1);
		Do("load StartGame");
		SignInAs("412", "Bob");
		Do("click " + Cam + "main_menu/map");
		Assert.Equal("411", FB.UserId);
		PlayerPrefs.DeleteKey("user_friends_permission");
		Do("load StartGame");
		Do("click " + Cam + "main_menu/continue");
		Assert.Equal("412", FB.UserId);
		Assert.Equal(1, PlayerPrefs.GetInt("user_friends_permission"));
		FB.Logout();
		PlayerPrefs.DeleteKey("user_friends_permission");
		Do("load StartGame");
		Do("click " + Cam + "main_menu/map");
		Assert.False(FB.IsLoggedIn);
	}

	/// <summary>Friends ranking — after sign-in the board shows ranks 2 to 6 around the player (rank 4), whose score is the larger local one.</summary>
	[Fact]
	public void BoardShowsFiveRowsAroundThePlayer() {
		PostFriends();
		Utils.setGameData(9000010, 0);
		SignInAs("5104", "Christopher");
		Do("click " + Set + "button/login");
		Do("load StartGame");
		Assert.Equal(new[] { "F5102 9000005", "F5103 9000004", "Christop 9000010", "F5105 9000002", "F5106 9000001" }, Board());
	}

	/// <summary>The top player sees the first five with the posted score when it is larger; an unranked player sees the last four and their own row, picture halved.</summary>
	[Fact]
	public void RankWindowsAndPlayerScore() {
		PostFriends();
		Utils.setGameData(3, 0);
		SignInAs("5101", "F5101");
		Do("click " + Set + "button/login");
		Do("load StartGame");
		Assert.Equal(new[] { "F5101 9000006", "F5102 9000005", "F5103 9000004", "Christop 9000003", "F5105 9000002" }, Board());
		Do("click " + Set + "button/logout");
		Utils.setGameData(5, 0);
		SignInAs("5199", "Newcomer");
		Do("click " + Set + "button/login");
		Do("load StartGame");
		Assert.Equal(new[] { "F5103 9000004", "Christop 9000003", "F5105 9000002", "F5106 9000001", "Newcomer 5" }, Board());
		Assert.Equal(0.5f, Obj(Cam + "score/bottom/5/pic").transform.localScale.x);
	}

	/// <summary>Share — a post the user declined only hides the wait overlay; sharing a cleared room signs in, posts the room to the feed and goes to the next room.</summary>
	[Fact]
	public void SharingARoomPostsAndGoesToTheNextRoom() {
		PlayRoom(1, 4);
		Drag(SolutionPath(Game.house_data[0].getRoom(4)));
		Do("frames 40");
		Environment.SetEnvironmentVariable("FB_DECLINE", "publish_actions");
		Do("click " + Cam + "result/share_room");
		Assert.True(FB.IsLoggedIn);
		Assert.DoesNotContain("FB post", log.ToString());
		Assert.False(Shown(Cam + "wait"));
		Assert.True(Shown(Cam + "result"));
		Assert.Equal(4, Game.getRoom());
		FB.Logout();
		Environment.SetEnvironmentVariable("FB_DECLINE", null);
		Do("click " + Cam + "result/share_room");
		string l = log.ToString();
		Assert.Contains(" to /me/feed: link=http://game.example/en, name=Room cleaned!, caption=One line through every tile, from door to door., message=I got 1 stars in room N01 -> 004! 1 stars in total., picture=http://game.example/facebook/share/star1.png", l);
		Assert.Contains("Analytics event: post_room / N01 -> 004 / ", l);
		Assert.Equal("MainGame", Application.loadedLevelName);
		Assert.Equal(5, Game.getRoom());
		Assert.False(Shown(Cam + "wait"));
	}

	/// <summary>Sharing a cleared house posts the house and closes the popups back to the game.</summary>
	[Fact]
	public void SharingAHousePostsItAndClosesThePopups() {
		PlayRoom(2, 99);
		Drag(SolutionPath(Game.house_data[1].getRoom(99)));
		Do("frames 40");
		Assert.True(Shown(Cam + "share"));
		Do("click " + Cam + "share/post");
		string l = log.ToString();
		Assert.Contains(":clean: house=http://game.example/facebook/share/N02.html, fb:explicitly_shared=true", l);
		Assert.Contains("Analytics event: post_house / N02 / ", l);
		Assert.False(Shown(Cam + "share") || Shown(Cam + "wait"));
		Assert.True(Shown(Cam + "main_ui"));
	}
}
