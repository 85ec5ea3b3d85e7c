/*
 * Gives house 1 a cleared room 1, an open room 2 and 15 gold, loads RoomSelect and checks each
 * door's sprite and badges before buying and entering rooms.
 */
using UnityEngine;
using Xunit;

/// <summary>Room select, the house map, its doors and the room unlock dialog.</summary>
public class RoomSelectTests : GameTest {
	[Fact]
	public void DoorsShowTheirStateAnOpenRoomIsEnteredAndALockedOneIsBought() {
		Game.setHouse(1);
		Game.getHouseSave(1).setRoomSave(0, 3);
		Game.getHouseSave(1).setRoomSave(1, 1);
		PlayerPrefs.SetInt("curRoom", 2);
		Utils.setGameData(0, 15);
		Do("load RoomSelect");
		Assert.True(Shown("map/ground"));
		Assert.True(Shown("map/floor 10"));
		Assert.False(Shown("map/floor 11"));
		Assert.True(Shown("map/30"));
		Assert.True(Shown("map/roof"));
		Assert.True(Shown("sky/cloud 1"));
		Assert.Equal("door 3", SpriteOf("map/1"));
		Assert.Equal("door star_pass 0", SpriteOf("map/1/star_count"));
		Assert.True(Shown("map/1/cross_pass"));
		Assert.Equal("door 1", SpriteOf("map/2"));
		Assert.Equal("door star 0", SpriteOf("map/2/star_count"));
		Assert.True(Shown("map/2/here"));
		Assert.False(Shown("map/1/here"));
		// Save 3 shows door 3 with the pass badges, 1 shows door 1 and 0 the shut door 0.
		Assert.Equal("door 0", SpriteOf("map/3"));
		Do("click map/3");
		Assert.True(Shown(Cam + "room_unlock"));
		// Buying room 3 takes 10 of the 15 gold and sets its save to 1; with 5 left, room 4 cannot
		// be bought.
		Do("click " + Cam + "room_unlock/unlock");
		Assert.False(Shown(Cam + "room_unlock"));
		Assert.Equal(5, Utils.getGameData().gold);
		Assert.Equal("5", Text(Cam + "main_ui/coin/coin_count"));
		Assert.Equal(1, Game.getHouseSave(1).getRoomSave(2));
		Assert.Equal("door 1", SpriteOf("map/3"));
		Do("click map/4");
		Do("click " + Cam + "room_unlock/unlock");
		Assert.True(Shown(Cam + "room_unlock"));
		Assert.Equal(0, Game.getHouseSave(1).getRoomSave(3));
		// Entering an open room raises its save from 1 to 2.
		Do("click map/3");
		Assert.Equal("MainGame", Application.loadedLevelName);
		Assert.Equal(3, Game.getRoom());
		Assert.Equal(2, Game.getHouseSave(1).getRoomSave(2));
	}
}
