/*
 * Buys maid hints in rooms 1-4 and 1-30 with a set amount of gold, checking the gold charged, the
 * hint bits placed and the notices shown. Bits counts set bits over every HintData in the hint
 * grid, so one revealed link counts twice, once on each cell it joins. HintAt indexes that grid
 * directly, with room cell (i, j) at (i + 1, j + 1).
 */
using UnityEngine;
using Xunit;

/// <summary>Maid hints, then the rules of MaidHelp's edge lists, prices and free room.</summary>
public class MaidTests : GameTest {
	const string Help = Cam + "maid_help/", Talk = Cam + "maid_notice/maid_talk/";

	static int Gold {
		get { return Utils.getGameData().gold; }
	}

	static HintData HintAt(int i, int j) {
		return Game.stage.hint[i, j].GetComponent<HintData>();
	}

	/// <summary>All right-hint (r) or wrong-hint (w) bits on the board, border ring included.</summary>
	static int Bits(bool wrong) {
		int n = 0;
		foreach(GameObject h in Game.stage.hint) {
			HintData d = h.GetComponent<HintData>();
			// Adds the low bit and shifts until v is 0: v = 5 gives 1 + 0 + 1 = 2.
			for(int v = wrong ? d.w : d.r; v != 0; v >>= 1) {
				n += v & 1;
			}
		}
		return n;
	}

	static void Hint(string mode) {
		Do("click " + Cam + "main_ui/maid");
		Do("click " + Help + mode);
	}

	[Fact]
	public void MaidHintsChargeTheirPriceAndAllSolvesTheRoom() {
		Utils.setGameData(0, 25);
		PlayRoom(1, 4);
		Do("click " + Cam + "main_ui/maid");
		Assert.True(Shown(Cam + "maid_help"));
		Assert.False(Shown(Cam + "main_ui"));
		Assert.Equal("25", Text(Help + "coin/coin_count"));
		Do("click " + Help + "close");
		Assert.False(Shown(Cam + "maid_help"));
		Assert.True(Shown(Cam + "main_ui"));
		// From 25 gold, door costs 5 and sets one link as two bits; way costs 10 and adds two
		// links; all takes the last 10.
		Hint("door");
		Assert.Equal(20, Gold);
		Assert.Equal(2, Bits(false));
		Hint("way");
		Assert.Equal(10, Gold);
		Assert.Equal(6, Bits(false));
		Assert.True(Shown(Cam + "main_ui"));
		Hint("all");
		Assert.Equal(0, Gold);
		Assert.True(Shown(Cam + "maid_run"));
		Do("frames 40");
		Assert.True(Shown(Cam + "result"));
		Assert.Equal(3, Game.getHouseSave(1).getRoomSave(3));
	}

	[Fact]
	public void WrongLinesComeBeforeMissingOnesAndDoorHintsStayOnTheBorder() {
		Utils.setGameData(0, 100);
		PlayRoom(1, 4);
		Def.RoomData room = Game.data;
		// (0, 0) - (0, 1) is open on both sides but not on the path.
		Drag(new[] { "draw 0 - 0", "draw 0 - 1" });
		Hint("door");
		Assert.Equal(95, Gold);
		Assert.Equal(0, Bits(true));
		// One of the two doors, on both sides of the border: north of (0, 0) or east of (2, 2).
		bool north = HintAt(1, 1).r == 1 && HintAt(0, 1).r == 8;
		bool east = HintAt(3, 3).r == 4 && HintAt(3, 4).r == 2;
		Assert.True(north ^ east);
		Assert.Equal(2, Bits(false));
		// With a wrong line drawn, way marks it, east bit 4 on (0, 0) and west bit 2 on (0, 1),
		// and reveals no missing link.
		Hint("way");
		Assert.Equal(85, Gold);
		Assert.Equal(4, HintAt(1, 1).w);
		Assert.Equal(2, HintAt(1, 2).w);
		Assert.Equal(2, Bits(true));
		Assert.Equal(2, Bits(false));
		// 9 path edges are left: five way hints, two edges each, reveal the rest.
		for(int k = 0; k < 5; k++) {
			Hint("way");
		}
		Assert.Equal(35, Gold);
		// Each right hint now equals the path links in the room's high nibble.
		for(int i = 0; i < room.height; i++) {
			for(int j = 0; j < room.width; j++) {
				Assert.Equal(room.data[i, j] >> 4, HintAt(i + 1, j + 1).r);
			}
		}
		// With nothing left to show, way charges nothing and its notice has no shop.
		Hint("way");
		Assert.Equal(35, Gold);
		Assert.True(Shown(Talk + "notice_help2"));
		Assert.False(Shown(Talk + "shop"));
		Hint("door");
		Assert.True(Shown(Talk + "notice_help1"));
		Assert.Equal(35, Gold);
	}

	[Fact]
	public void HintsCostTheirPriceExceptInTheFreeRoomWhichEndsWithTheRatePrompt() {
		Utils.setGameData(0, 9);
		PlayRoom(1, 4);
		Do("click " + Cam + "main_ui/maid");
		Do("frames 1");
		Assert.Equal("5", Text(Help + "door/price"));
		Assert.Equal("10", Text(Help + "way/price"));
		Assert.Equal("10", Text(Help + "all/price"));
		// 9 gold cannot pay the 10 for way: nothing is taken or placed, and the notice offers the
		// shop.
		Do("click " + Help + "way");
		Assert.Equal(9, Gold);
		Assert.Equal(0, Bits(false));
		Assert.False(Shown(Cam + "maid_help"));
		Assert.Equal("9", Text(Cam + "maid_notice/coin/coin_count"));
		Assert.True(Shown(Talk + "notice_help3"));
		Assert.True(Shown(Talk + "shop/shop"));
		Assert.False(Shown(Talk + "close"));
		Do("click " + Talk + "close_shop");
		Assert.False(Shown(Cam + "maid_notice"));
		Assert.True(Shown(Cam + "main_ui"));

		// -1 leaves stars as they are, and gold becomes 0.
		Utils.setGameData(-1, 0);
		PlayRoom(1, 30);
		int star = Game.data.star;
		Do("click " + Cam + "main_ui/maid");
		Do("frames 1");
		Assert.Equal((10 * star).ToString(), Text(Help + "all/price"));
		// In room 30 the door hint places its bits with no gold, and all later takes none of the
		// 50.
		Do("click " + Help + "door");
		Assert.Equal(2, Bits(false));
		Utils.setGameData(-1, 50);
		Hint("all");
		Assert.Equal(50, Gold);
		Assert.True(Shown(Cam + "maid_run"));
		Do("frames 40");
		// Solving still pays the room's star in gold; the share view comes first and the rate
		// prompt follows its close.
		Assert.Equal(50 + star, Gold);
		Assert.True(Shown(Cam + "share"));
		Do("click " + Cam + "share/close");
		Assert.True(Shown(Cam + "rate/maid_talk/android"));
		Assert.False(Shown(Cam + "share"));
	}
}
