using UnityEngine;
using Xunit;

public class MenuTests : GameTest {
	/// <summary>Main menu — first play sets the tutorial and asks to sign in; guest opens house 1 on the map; social and back.</summary>
	[Fact]
	public void FirstPlayAsGuestOpensTheMap() {
		Do("click " + Cam + "main_menu/social");
		Assert.True(Shown(Cam + "social_menu") && !Shown(Cam + "main_menu"));
		Do("click " + Cam + "social_menu/back");
		Assert.True(Shown(Cam + "main_menu") && !Shown(Cam + "social_menu"));
		Do("click " + Cam + "main_menu/play");
		Assert.Equal(1, PlayerPrefs.GetInt("tutorial"));
		Assert.True(Shown(Cam + "login_menu") && !Shown(Cam + "main_menu"));
		Do("click " + Cam + "login_menu/guest");
		Assert.Equal("HouseSelectMenu", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorial_stat"));
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorial_1"));
		Assert.False(FB.IsLoggedIn);
	}

	/// <summary>Continue resumes the saved house and room (entered: 1 becomes 2); with no saved room it opens the map.</summary>
	[Fact]
	public void ContinueResumesTheSavedRoomOrOpensTheMap() {
		Game.getHouseSave(2).setRoomSave(4, 1);
		PlayRoom(2, 5);
		Assert.Equal("MainGame", Application.loadedLevelName);
		Assert.Equal(2, Game.getHouse());
		Assert.Equal(5, Game.getRoom());
		Assert.Equal(2, Game.getHouseSave(2).getRoomSave(4));
		Assert.Equal(Game.house_data[1].getRoom(5).data, Game.data.data);
		PlayRoom(2, 0);
		Assert.Equal("HouseSelectMenu", Application.loadedLevelName);
	}

	/// <summary>Links — rate us, more games, the page (app, then browser) and the publisher open their URLs; invite shares the text.</summary>
	[Fact]
	public void SocialLinksOpenTheirUrls() {
		Do("click " + Cam + "main_menu/social");
		foreach(string b in new[] { "rate_us", "other_game", "facebook_page", "publisher", "invite" }) {
			Do("click " + Cam + "social_menu/" + b);
		}
		string[] lines = System.Array.FindAll(log.ToString().Split('\n'), l => l.StartsWith("OpenURL") || l.StartsWith("Analytics") || l.StartsWith("Share"));
		string[] starts = {
			"Analytics event: rate_us / rate_us / ",
			"OpenURL market://details?id=",
			"Analytics event: more_games / more_games / ",
			"OpenURL market://search?q=pub:",
			"Analytics event: facebook_page / facebook_page / ",
			"OpenURL fb://page/100000000000001",
			"OpenURL https://www.facebook.com/100000000000001",
			"OpenURL market://search?q=pub:",
			"Analytics event: tell_friend / tell_friend / ",
			"Share (Share): I found new awesome puzzle game!!: I'm playing now, kinda like it. Try it yourself http://",
		};
		Assert.Equal(starts.Length, lines.Length);
		for(int i = 0; i < starts.Length; i++) {
			Assert.StartsWith(starts[i], lines[i]);
		}
	}
}
