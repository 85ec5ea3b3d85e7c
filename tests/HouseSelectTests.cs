/*
 * Drives the house-select menu and the HouseSelect map with scripted clicks and drags, then checks
 * the markers shown, the scene loaded and the PlayerPrefs written. ClearHouse and Stat act on a
 * house's room saves and its stat pref directly. That lets a test set progress before a scene
 * loads and read back what the scene wrote.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>House select, the menu and the HouseSelect map, and the house unlock rules.</summary>
public class HouseSelectTests : GameTest {
	/// <summary>
	/// Sets every room of house h, 1-based, to save 3, the value a solved room gets in
	/// PlayRoomTests.
	/// </summary>
	static void ClearHouse(int h) {
		for(int r = 0; r < Game.house_data[h - 1].getRoomCount(); r++) {
			Game.getHouseSave(h).setRoomSave(r, 3);
		}
	}

	/// <summary>
	/// Reads house h's stat pref, 0 when unset; the asserts expect 3 when cleared, 2 once entered,
	/// 1 once opened by stars.
	/// </summary>
	static int Stat(int h) {
		return PlayerPrefs.GetInt(Game.house_data[h - 1].getName() + "_stat", 0);
	}

	[Fact]
	public void RankPanelShowsMarkersAndEnteringAHouseOpensRoomSelect() {
		ClearHouse(3);
		PlayerPrefs.SetInt("curHouse", 2);
		PlayerPrefs.SetInt("curRoom", 7);
		PlayerPrefs.SetInt("Tutorial_stat", 1);
		Do("load HouseSelectMenu");
		Assert.True(Shown(Cam + "main_menu/left/novice/play"));
		Assert.False(Shown(Cam + "main_menu/right/beginner/play"));
		Do("click " + Cam + "main_menu/left/novice");
		Assert.False(Shown(Cam + "main_menu"));
		Assert.True(Shown(Cam + "novice/2/play"));
		Assert.False(Shown(Cam + "novice/1/play"));
		Assert.True(Shown(Cam + "novice/3/clear"));
		Assert.False(Shown(Cam + "novice/2/clear"));
		Assert.Equal(3, Stat(3));
		// Entering house 1 makes it current and puts curRoom back to 1, replacing the 2 and 7 set
		// above.
		Do("click " + Cam + "novice/1");
		Assert.Equal("RoomSelect", Application.loadedLevelName);
		Assert.Equal(1, Game.getHouse());
		Assert.Equal(2, Stat(1));
		Assert.Equal(1, PlayerPrefs.GetInt("curHouse"));
		Assert.Equal(1, PlayerPrefs.GetInt("curRoom"));
	}

	[Fact]
	public void MapShowsBadgesOpensUnlockTellsDragFromTapAndReturnsToTheLastHouse() {
		ClearHouse(2);
		PlayerPrefs.SetInt("Tutorial_stat", 1);
		PlayerPrefs.SetInt("curHouse", 2);
		Do("load HouseSelect");
		Assert.True(Shown("map/1/new"));
		Assert.True(Shown("map/2/clear"));
		Assert.True(Shown("map/2/here"));
		Assert.False(Shown("map/1/here"));
		Assert.True(Shown("map/3/lock"));
		Do("click map/3");
		Assert.Equal(Game.house_data[2].getName(), Text(Cam + "house_unlock/name"));
		Assert.Equal(Game.house_data[2].getRequireStar().ToString(), Text(Cam + "house_unlock/star"));
		Assert.Equal("HouseSelect", Application.loadedLevelName);
		// The entered house's position is kept, so after a reload and 20 frames the camera is back
		// over it.
		Vector3 house = Obj("map/1").transform.position;
		Do("click map/1");
		Assert.Equal("RoomSelect", Application.loadedLevelName);
		Assert.Equal(house, Game.last_house_pos);
		Do("load HouseSelect");
		Do("frames 20");
		Transform cam = Camera.main.transform;
		Assert.Equal(house.x, cam.position.x, 3);
		Assert.Equal(house.y, cam.position.y, 3);
		// A drag that returns to where it began counts as a pan, so house 1 is not entered.
		Do("drag map/1, map/3, map/1");
		Assert.Equal("HouseSelect", Application.loadedLevelName);
		// Dragging down pans up, as far as TopRight's 16 less the half view's 5; a press alone does not pan.
		Do("drag map/3, map/1");
		Assert.Equal(-0.5625f, cam.position.x, 3);
		Assert.Equal(11f, cam.position.y, 3);
		Do("frames 5");
		Assert.Equal(11f, cam.position.y, 3);
	}

	/// <summary>Opens the menu's rank panel that holds house h, so its buttons start.</summary>
	static void OpenPanel(int h) {
		Do("load HouseSelectMenu");
		Do("click " + Cam + "main_menu/" + (h <= 3 ? "left/novice" : h <= 5 ? "right/beginner" : "left/intermediate"));
	}

	[Fact]
	public void AStarGatedHouseOpensOnceTheHouseBeforeIsClearedAndTheStarsSuffice() {
		int g = Enumerable.Range(1, Game.house_data.Count).First(h => Game.house_data[h - 1].getRequireStar() > 0 && Game.house_data[h - 1].getRequireHouse() > 0);
		HouseInterface house = Game.house_data[g - 1];
		int need = house.getRequireStar();
		Utils.setGameData(need, 0);
		// Enough stars do not open it while the house before is not cleared, so the stat stays 0.
		Assert.False(Utils.CheckHouseUnlockByHouse(g));
		OpenPanel(g);
		Assert.Equal(0, Stat(g));
		PlayerPrefs.SetInt(Game.house_data[house.getRequireHouse() - 1].getName() + "_stat", 3);
		Utils.setGameData(need - 1, 0);
		Assert.True(Utils.CheckHouseUnlockByHouse(g));
		Assert.False(Utils.CheckHouseUnlockByStar(g));
		OpenPanel(g);
		Assert.Equal(0, Stat(g));
		Utils.setGameData(need, 0);
		Assert.True(Utils.CheckHouseUnlockByStar(g));
		// With both conditions met the panel writes 1 and the star check then turns false, so this
		// unlock happens once; a stat already at 2 is kept.
		OpenPanel(g);
		Assert.Equal(1, Stat(g));
		Assert.False(Utils.CheckHouseUnlockByStar(g));
		PlayerPrefs.SetInt(house.getName() + "_stat", 2);
		OpenPanel(g);
		Assert.Equal(2, Stat(g));
	}
}
