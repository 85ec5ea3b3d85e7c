using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Next room, restart and restore, board lock; and the board rules they rest on.</summary>
public class BoardTests : GameTest {
	/// <summary>The committed links of cell (i, j), -1-based like the cell names.</summary>
	static int Mark(int i, int j) {
		return Game.stage.mark[i + 1, j + 1].GetComponent<MarkData>().data;
	}

	static int Lock(int i, int j) {
		return Game.stage.m_lock[i + 1, j + 1].GetComponent<MarkData>().data;
	}

	static HintData Hint(int i, int j) {
		return Game.stage.hint[i + 1, j + 1].GetComponent<HintData>();
	}

	static void Solve(int h, int r) {
		PlayRoom(h, r);
		Drag(SolutionPath(Game.house_data[h - 1].getRoom(r)));
		Do("frames 40");
	}

	[Fact]
	public void NextGoesToTheFollowingRoomOrToTheMenuAfterTheLast() {
		Solve(1, 4);
		Do("click " + Cam + "result/next");
		Assert.Equal("MainGame", Application.loadedLevelName);
		Assert.Equal(5, Game.getRoom());
		Assert.Equal(5, PlayerPrefs.GetInt("curRoom"));
		Assert.Equal(2, Game.getHouseSave(1).getRoomSave(4));
		Assert.False(Shown(Cam + "result"));
		Assert.Equal(0, Mark(0, 0));
		Solve(1, 30);
		Do("click " + Cam + "result/next");
		Assert.Equal("HouseSelectMenu", Application.loadedLevelName);
	}

	[Fact]
	public void RestoreReturnsToTheLockedMarksAndRestartReloadsTheRoom() {
		PlayRoom(1, 29);
		List<string> path = SolutionPath(Game.data);
		Drag(path.GetRange(0, 4));
		Do("click " + Cam + "main_ui/lock");
		Drag(path.GetRange(3, 4));
		Assert.NotEqual(0, Mark(2, 2));
		Do("click " + Cam + "main_ui/restore");
		for(int i = -1; i <= Game.data.height; i++) {
			for(int j = -1; j <= Game.data.width; j++) {
				Assert.Equal(Lock(i, j), Mark(i, j));
			}
		}
		Assert.Equal(0, Mark(2, 2));
		Assert.Equal(4, Mark(0, 2));
		Assert.Equal("mark 4", SpriteOf("mark 0 - 2"));
		GameObject board = Obj("floor_data");
		Do("click " + Cam + "main_ui/restart");
		Assert.NotSame(board, Obj("floor_data"));
		Assert.Equal(0, Mark(0, 3));
		Assert.Equal(0, Lock(0, 3));
		Assert.Equal(29, Game.getRoom());
	}

	[Fact]
	public void LockSnapshotsTheMarksAndClearsWhenPressedAgainAndOtherwiseNeedsTheBoughtFeature() {
		PlayRoom(1, 4);
		Drag(new[] { "draw -1 - 0", "draw 0 - 0", "draw 1 - 0" });
		Do("click " + Cam + "main_ui/lock");
		Assert.True(Shown(Cam + "buy_lock/buy"));
		Assert.False(Shown(Cam + "buy_lock/not_ready"));
		Assert.Equal(0, Lock(0, 0));
		Do("click " + Cam + "buy_lock/close");
		dml.IAP.instance.SetPurchased("feature.lock", true);
		Do("click " + Cam + "main_ui/lock");
		Assert.False(Shown(Cam + "buy_lock"));
		Assert.Equal(9, Lock(0, 0));
		Assert.Equal(1, Lock(1, 0));
		Assert.Equal("lock 9", SpriteOf("lock 0 - 0"));
		Do("click " + Cam + "main_ui/lock");
		Assert.Equal(0, Lock(0, 0));
		Assert.Equal("lock 0", SpriteOf("lock 0 - 0"));
		Assert.Equal(9, Mark(0, 0));
	}

	[Fact]
	public void DragStepsDrawGoBackEraseAndRespectFullCellsLocksAndHints() {
		PlayRoom(1, 4);
		// Drawing down the first column, then stepping back from (2, 1) to (2, 0).
		Do("drag draw -1 - 0, draw 0 - 0, draw 1 - 0, draw 2 - 0, draw 2 - 1, draw 2 - 0");
		Assert.Equal(8, Mark(-1, 0));
		Assert.Equal(9, Mark(0, 0));
		Assert.Equal(9, Mark(1, 0));
		Assert.Equal(1, Mark(2, 0));
		Assert.Equal(0, Mark(2, 1));
		Assert.Equal("mark 9", SpriteOf("mark 0 - 0"));
		// (0, 0) is full: its open east side takes no third link.
		Do("drag draw 0 - 1, draw 0 - 0");
		Assert.Equal(9, Mark(0, 0));
		Assert.Equal(0, Mark(0, 1));
		dml.IAP.instance.SetPurchased("feature.lock", true);
		Do("click " + Cam + "main_ui/lock");
		// A hinted missing link loses its hint once drawn, on both cells.
		Hint(2, 0).r = 4;
		Hint(2, 1).r = 2;
		Do("drag draw 2 - 0, draw 2 - 1");
		Assert.Equal(5, Mark(2, 0));
		Assert.Equal(2, Mark(2, 1));
		Assert.Equal(0, Hint(2, 0).r);
		Assert.Equal(0, Hint(2, 1).r);
		Assert.Equal("right 0", SpriteOf("hint 2 - 1"));
		// A wrong link marked by a hint loses the hint once erased.
		Do("drag draw 1 - 1, draw 1 - 2");
		Assert.Equal(4, Mark(1, 1));
		Hint(1, 1).w = 4;
		Hint(1, 2).w = 2;
		Do("drag draw 1 - 1, draw 1 - 2");
		Assert.Equal(0, Mark(1, 1));
		Assert.Equal(0, Mark(1, 2));
		Assert.Equal(0, Hint(1, 1).w);
		Assert.Equal(0, Hint(1, 2).w);
		Assert.Equal("wrong 0", SpriteOf("main/floor_data/layer_hint/hint 1 - 2/wrong"));
		// Starting on a linked step erases: the locked link stays, the new one goes.
		Do("drag draw 1 - 0, draw 2 - 0, draw 2 - 1");
		Assert.Equal(9, Mark(1, 0));
		Assert.Equal(1, Mark(2, 0));
		Assert.Equal(0, Mark(2, 1));
	}

	[Fact]
	public void OnlyTheSolutionSolvesAndItsRewardIsGrantedOnce() {
		PlayRoom(1, 4);
		// Every cell full, but a loop through (1, 1) and (1, 2) stands in for the path's middle.
		Do("drag draw -1 - 0, draw 0 - 0, draw 1 - 0, draw 2 - 0, draw 2 - 1, draw 2 - 2, draw 2 - 3");
		Do("drag draw 0 - 1, draw 1 - 1, draw 1 - 2, draw 0 - 2, draw 0 - 1");
		Assert.Equal(5, Mark(1, 1));
		Assert.Equal(6, Mark(2, 1));
		Assert.False(Game.stage.stage_clear);
		Assert.False(Shown(Cam + "maid_run"));
		Do("drag draw 1 - 1, draw 1 - 2");
		Do("drag draw 2 - 1, draw 2 - 2");
		Do("drag draw 1 - 1, draw 2 - 1");
		Assert.False(Game.stage.stage_clear);
		Do("drag draw 1 - 2, draw 2 - 2");
		Assert.True(Game.stage.stage_clear);
		Do("frames 40");
		Assert.Equal(1, Utils.getGameData().star);
		Assert.Equal(1, Utils.getGameData().gold);
		Assert.Equal(3, Game.getHouseSave(1).getRoomSave(3));
		Assert.Equal(1, Game.getHouseSave(1).getRoomSave(4));
		// Replaying the cleared room grants nothing.
		Solve(1, 4);
		Assert.True(Shown(Cam + "result"));
		Assert.Equal(1, Utils.getGameData().star);
		Assert.Equal(1, Utils.getGameData().gold);
		Assert.Equal(5, PlayerPrefs.GetInt("curRoom"));
	}
}
