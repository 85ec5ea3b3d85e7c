/*
 * Checks the start scene and the language choice through the shared GameTest helpers, which load
 * scenes, click objects by path, and read back what is shown, texts, textures, saved prefs and the
 * log. The first test loads StartGame before and after the "first_play" preference is saved, so
 * the menu swaps play for continue. The language tests either save a choice through the Language
 * scene or re-read it with setLanguage(null), restoring culture and LANG afterwards.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class StartTests : GameTest {
	/// <summary>Start — music, sign-in ready, version, play or continue, the guest row with the stars.</summary>
	[Fact]
	public void StartScreenComesUp() {
		// The 12 set here is the score the guest's row 3 on the board shows below.
		Utils.setGameData(12, 0);
		Do("load StartGame");
		Assert.Equal("StartGame", Global.getInst.getSceneManager().getCurrentSceneName());
		AudioSource bgm = Global.getInst.getSoundManager().bgm.GetComponent<AudioSource>();
		Assert.True(bgm.isPlaying);
		Assert.Equal("main", bgm.clip.name);
		Assert.True(FBInit.fb_init);
		Assert.Equal("v" + CurrentBundleVersion.version, Text(Cam + "main_menu/version"));
		Assert.True(Shown(Cam + "main_menu/play") && Shown(Cam + "main_menu/map_first"));
		Assert.False(Shown(Cam + "main_menu/continue") || Shown(Cam + "main_menu/map"));
		Assert.Equal("Guest", Text(Cam + "score/bottom/3/name"));
		Assert.Equal("12", Text(Cam + "score/bottom/3/score"));
		Assert.Equal("guest", Obj(Cam + "score/bottom/3/pic").GetComponent<MeshRenderer>().material.mainTexture.name);
		// With first_play saved, the reload shows continue and map instead of play and map_first.
		PlayerPrefs.SetInt("first_play", 1);
		Do("load StartGame");
		Assert.True(Shown(Cam + "main_menu/continue") && Shown(Cam + "main_menu/map"));
		Assert.False(Shown(Cam + "main_menu/play"));
	}

	/// <summary>Language — choosing a language saves it, reloads StartGame; texts, paths, ready-go and the invite follow.</summary>
	[Fact]
	public void ChosenLanguageIsSavedAndFollowed() {
		Do("click " + Cam + "main_menu/language");
		Assert.Equal("Language", Application.loadedLevelName);
		Do("click " + Cam + "th");
		Assert.Equal("StartGame", Application.loadedLevelName);
		Assert.Equal("th", PlayerPrefs.GetString("language"));
		// The asset path now goes through the th folder chosen above.
		Assert.Equal("_ui/_th/btn", _.P("btn"));
		Do("click " + Cam + "main_menu/social");
		Do("click " + Cam + "social_menu/invite");
		Assert.Contains("Share (แชร์): เจอเกมใหม่สนุกดี!!", log.ToString());
		PlayRoom(1, 4);
		Assert.Equal("เหรียญของฉัน", Text(Cam + "shop_data/my_gold"));
		Assert.True(Shown("ready_go_th(Clone)"));
	}

	/// <summary>A saved language wins; with none saved the OS decides, and only "th" is kept, anything else is "en".</summary>
	[Fact]
	public void LanguageComesFromSavedThenOs() {
		// Culture and LANG are kept so the finally block can put them back for later tests.
		CultureInfo ui = CultureInfo.CurrentUICulture;
		string lang = Environment.GetEnvironmentVariable("LANG");
		try {
			// An invariant UI culture leaves LANG alone to decide each case.
			CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
			// Each pair is a LANG value and the language expected; German falls back to "en".
			foreach(var c in new[] { ("th_TH.UTF-8", "th"), ("de_DE.UTF-8", "en") }) {
				Environment.SetEnvironmentVariable("LANG", c.Item1);
				Global.setLanguage(null);
				Assert.Equal(c.Item2, Global.getLanguage());
				Assert.False(PlayerPrefs.HasKey("language"));
			}
			// A saved "en" must win over a Thai LANG.
			PlayerPrefs.SetString("language", "en");
			Environment.SetEnvironmentVariable("LANG", "th_TH.UTF-8");
			Global.setLanguage(null);
			Assert.Equal("en", Global.getLanguage());
		} finally {
			CultureInfo.CurrentUICulture = ui;
			Environment.SetEnvironmentVariable("LANG", lang);
			// Re-reads the language with the restored environment.
			Global.setLanguage(null);
		}
	}
}
