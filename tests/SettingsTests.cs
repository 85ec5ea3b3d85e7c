/*
 * Toggles music and sound and resets the save, steps through the tutorial and its rule pages,
 * checks a board's zoom, and reads counters, room numbers, the room label and the house animation,
 * all through the same Do commands and read-backs as the other tests.
 */
using UnityEngine;
using Xunit;

/// <summary>Settings, tutorial, zoom, labels and small views.</summary>
public class SettingsTests : GameTest {
	const string Set = Cam + "setting/";

	[Fact]
	public void MusicAndSoundTogglesAreRememberedAndResetWipesTheSave() {
		SoundManager sound = Global.getInst.getSoundManager();
		Utils.setGameData(3, 4);
		Do("click " + Set + "bgm/toggle");
		Do("click " + Set + "sound/toggle");
		// Turning music off stops it, and turning sound off sets its volume to 0.
		Assert.False(sound.bgm.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(0f, sound.sound_vol);
		Do("load StartGame");
		// After StartGame reloads, the off markers still show, so both toggles are remembered.
		foreach(string s in new[] { "bgm/", "sound/" }) {
			Assert.True(Shown(Set + s + "off"));
			Assert.False(Shown(Set + s + "on"));
			Do("click " + Set + s + "toggle");
			Assert.True(Shown(Set + s + "on"));
			Assert.False(Shown(Set + s + "off"));
		}
		// Turning them on again restores volume 0.6 and writes enable_bgm 1.
		Assert.True(sound.bgm.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(0.6f, sound.sound_vol);
		Assert.Equal(1, PlayerPrefs.GetInt("enable_bgm", 0));
		// After reset the prefs dump is empty and stars read 0.
		Do("click " + Set + "reset");
		Assert.Equal("", Do("prefs"));
		Assert.Equal(0, Utils.getGameData().star);
	}

	[Fact]
	public void TutorialStepsRunOnceAndTheRulePagesTurn() {
		Do("load HouseSelectMenu");
		// Each tutorial screen moves the tutorial pref on: the menu to 2, the novice panel to 3,
		// RoomSelect to 4.
		Assert.Equal(2, PlayerPrefs.GetInt("tutorial"));
		Assert.True(Shown("point"));
		Assert.True(Shown(Cam + "main_menu/left/intermediate_tuto"));
		Assert.True(Shown(Cam + "main_menu/right/beginner_tuto"));
		Do("click " + Cam + "main_menu/left/novice");
		Assert.Equal(3, PlayerPrefs.GetInt("tutorial"));
		Assert.True(Shown(Cam + "novice/2_tuto"));
		Assert.True(Shown(Cam + "novice/3_tuto"));
		Assert.Equal(new Vector3(-0.4f, 2.5f, -1), Obj("point").transform.position);
		Do("click " + Cam + "novice/1");
		Assert.Equal("RoomSelect", Application.loadedLevelName);
		Assert.Equal(4, PlayerPrefs.GetInt("tutorial"));
		Assert.True(Shown("point(Clone)"));
		Do("click map/1");
		Do("frames 2");
		Assert.Equal(1, Game.getRoom());
		// Room 1 in the tutorial opens the rule pages instead of ready-go.
		Assert.False(Shown("ready_go_" + Global.getLanguage() + "(Clone)"));
		string rule = "rule(Clone)/";
		Assert.Equal("1 / 3", Text(rule + "text"));
		// Right stops at page 3: the third click leaves 3 / 3 and hint3 shown.
		foreach(string page in new[] { "2", "3", "3" }) {
			Do("click " + rule + "right");
			Assert.Equal(page + " / 3", Text(rule + "text"));
			Assert.True(Shown(rule + "hint" + page));
		}
		Assert.False(Shown(rule + "hint2"));
		Do("click " + rule + "left");
		Do("click " + rule + "left");
		Do("click " + rule + "left");
		Assert.Equal("1 / 3", Text(rule + "text"));
		Assert.True(Shown(rule + "hint1"));
		Do("load HouseSelectMenu");
		// At step 4 the pointer is gone, and a later room gets ready-go and no rules.
		Assert.Equal(4, PlayerPrefs.GetInt("tutorial"));
		Assert.False(Shown("point"));
		Assert.False(Shown(Cam + "main_menu/left/intermediate_tuto"));
		PlayRoom(1, 5);
		Assert.True(Shown("ready_go_" + Global.getLanguage() + "(Clone)"));
		Assert.False(Shown("rule(Clone)"));
	}

	[Fact]
	public void ABoardStartsAtItsFittingScaleAPinchScalesItAndResetZoomPutsItBack() {
		PlayRoom(1, 1);
		Assert.Equal(Vector3.one, Obj("main").transform.localScale);
		// 6 x 9 cells with the outer ring: 720 / 7 pixels a cell instead of 128.
		PlayRoom(6, 1);
		Transform main = Obj("main").transform;
		float fit = 720f / 7 / 128;
		Assert.Equal(fit, main.localScale.x, 3);
		// A pinch of 2 doubles both axes, and zoom goes back to the fit rather than to 1.
		Do("pinch 2");
		Assert.Equal(2 * fit, main.localScale.x, 3);
		Assert.Equal(2 * fit, main.localScale.y, 3);
		Do("click " + Cam + "main_ui/zoom");
		Assert.Equal(fit, main.localScale.x, 3);
	}

	[Fact]
	public void CountsRoomLabelNumbersHousePictureAndScoreSlotsShow() {
		for(int i = 1; i <= 5; i++) {
			Transform slot = Obj(Cam + "slots/head/" + i).transform;
			// Slot i sits at -2.4 + 0.8 i, so slot 1 is at -1.6 and slot 5 at 1.6.
			Assert.Equal(new Vector3(-2.4f + 0.8f * i, 0.5f, 0), slot.localPosition);
		}
		// The head row sits on the bottom edge of the screen in world space.
		Assert.Equal(Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, 0, 0)).y, Obj(Cam + "slots/head").transform.position.y, 3);
		Utils.setGameData(12, 345);
		Do("load HouseSelectMenu");
		Assert.Equal("12", Text(Cam + "main_ui/star/star_count"));
		Assert.Equal("345", Text(Cam + "main_ui/coin/coin_count"));
		Do("click " + Cam + "main_menu/left/novice");
		Do("click " + Cam + "novice/1");
		// Room 12's number is two digit sprites, 1 at -0.5 and 2 at 0.5.
		Transform number = Obj("map/12/number").transform;
		Assert.Equal(2, number.childCount);
		Assert.Equal("number 1", SpriteOf("map/12/number/1"));
		Assert.Equal("number 2", SpriteOf("map/12/number/2"));
		Assert.Equal(-0.5f, Obj("map/12/number/1").transform.localPosition.x, 3);
		Assert.Equal(0.5f, Obj("map/12/number/2").transform.localPosition.x, 3);
		PlayRoom(1, 12);
		Assert.Equal("N01 -> 012", Text(Cam + "main_ui/room"));
		Do("load HouseSelect");
		Assert.Equal("house_pic 0", SpriteOf("house_pic"));
		Animator anim = Obj("house_anim").GetComponent<Animator>();
		// Each key sets the state to its place in QWERT: Q 0, W 1, E 2, R 3, T 4.
		foreach(string key in new[] { "W", "E", "R", "T", "Q" }) {
			Do("key " + key);
			Assert.Equal("QWERT".IndexOf(key), anim.GetInteger("state"));
		}
	}
}
