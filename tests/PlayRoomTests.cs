/*
 * Draws house 1 room 4's solution in one drag and checks the result: one star, one gold, curRoom
 * 5, room 4 saved as 3 and room 5 as 1.
 */
using UnityEngine;
using Xunit;

/// <summary>Play a room.</summary>
public class PlayRoomTests : GameTest {
	[Fact]
	public void DrawingTheWholePathSolvesTheRoomOnce() {
		PlayRoom(1, 4);
		Drag(SolutionPath(Game.house_data[0].getRoom(4)));
		Assert.True(Shown(Cam + "maid_run"));
		Do("frames 40");
		Assert.True(Shown(Cam + "result"));
		Assert.Equal("1", Text(Cam + "main_ui/star/star_count"));
		Assert.Equal(1, Utils.getGameData().gold);
		Assert.Equal(5, PlayerPrefs.GetInt("curRoom"));
		Assert.Equal(3, Game.getHouseSave(1).getRoomSave(3));
		Assert.Equal(1, Game.getHouseSave(1).getRoomSave(4));
	}
}
