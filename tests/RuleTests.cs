/*
 * Checks saved data and the rules under the game: old saves, the Utils bit helpers, the ScoreData
 * rank window, HouseSave's fallback, the legacy star key and every room's shape. Save writes a
 * value in the dml.Utils.encode format the save keys hold. di and dj step one cell in directions 0
 * to 3, north, west, east and south, the order of a cell's link bits, so 3 - d is the opposite of
 * d.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Saved data; then the rules the game rests on (link bits, ranking, saves, rooms).</summary>
public class RuleTests : GameTest {
	static readonly int[] di = { -1, 0, 0, 1 }, dj = { 0, -1, 1, 0 };

	static string Save(object value) {
		return dml.Utils.encode(value, true);
	}

	static void OpenHouse(int h) {
		Do("load HouseSelectMenu");
		Do("click " + Cam + "main_menu/left/novice");
		Do("click " + Cam + "novice/" + h);
	}

	[Fact]
	public void SavedStarsAndHouseProgressComeBackPerHouse() {
		// A save of an older version: stars under "star", house 1 with fewer rooms.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("star", 7);
		PlayerPrefs.SetString("house1", Save(new byte[] { 3, 3, 1 }));
		byte[] house2 = new byte[Game.house_data[1].getRoomCount()];
		house2[0] = 3;
		house2[1] = 1;
		PlayerPrefs.SetString("house2", Save(house2));
		Do("load HouseSelectMenu");
		Assert.Equal("7", Text(Cam + "main_ui/star/star_count"));
		Assert.Equal("0", Text(Cam + "main_ui/coin/coin_count"));
		// Loading the menu takes the old star count into the game data and removes the key.
		Assert.False(PlayerPrefs.HasKey("star"));
		// House 1's save no longer fits its 30 rooms: it starts fresh.
		OpenHouse(1);
		Assert.Equal("door 1", SpriteOf("map/1"));
		Assert.Equal("door 0", SpriteOf("map/2"));
		OpenHouse(2);
		Assert.Equal("door 3", SpriteOf("map/1"));
		Assert.Equal("door 1", SpriteOf("map/2"));
		Assert.Equal("door 0", SpriteOf("map/3"));
		Do("click map/2");
		Assert.Equal(new byte[] { 3, 2, 0 }, ((byte[])dml.Utils.decode(PlayerPrefs.GetString("house2"), true)).Take(3));
		Assert.Equal(7, Utils.getGameData().star);
	}

	[Fact]
	public void LinkBitsAndWallHelpers() {
		Assert.True(Utils.checkLink(0x5, Def.MoveDir.EAST));
		Assert.False(Utils.checkLink(0x5, Def.MoveDir.WEST));
		Assert.True(Utils.checkLink(0x9, Def.MoveDir.SOUTH));
		Assert.True(Utils.moveFull(0x5));
		Assert.True(Utils.moveFull(0xA));
		Assert.False(Utils.moveFull(0x4));
		Assert.False(Utils.moveFull(0x30));
		Assert.True(Utils.moveOne(0x8));
		Assert.False(Utils.moveOne(0));
		Assert.False(Utils.moveOne(0x10));
		// get3Bit drops bit n and closes the gap: 0xB is 1011, and without bit 1 the bits 3, 2 and
		// 0 read 101, so 0x5.
		Assert.Equal(0x5, Utils.get3Bit(0xB, 1));
		Assert.Equal(0x7, Utils.get3Bit(0xF, 0));
		Assert.Equal(0x6, Utils.get3Bit(0x6, 3));
		// get2Bit packs two chosen bits, the second high: bits 3 and 0 of 0x8 are 1 and 0, so 2.
		Assert.Equal(2, Utils.get2Bit(0x8, 0, 3));
		Assert.Equal(3, Utils.get2Bit(0x5, 0, 2));
		Assert.Equal(1, Utils.get2Bit(0x2, 1, 3));
		Assert.Equal(25, Utils.getCornerWall(1, 2));
		Assert.Equal(49, Utils.getSideWall(1, 2));
		// The largest indexes stay within the 64 wall sprites.
		Assert.Equal(31, Utils.getCornerWall(3, 3));
		Assert.Equal(63, Utils.getSideWall(7, 3));
		// LockAxis keeps the axis with the larger move, holds the other at the first point's value
		// and sets z to 0; the 2 against 2 tie goes to x.
		Assert.Equal(new Vector3(3, 0, 0), Utils.LockAxis(Vector3.zero, new Vector3(3, 2, 0)));
		Assert.Equal(new Vector3(1, 4, 0), Utils.LockAxis(new Vector3(1, 1, 5), new Vector3(2, 4, 5)));
		Assert.Equal(new Vector3(-2, 1, 0), Utils.LockAxis(new Vector3(0, 1, 0), new Vector3(-2, 3, 0)));
	}

	[Fact]
	public void RankWindowsNearTheEndsOfTheListStayWithinIt() {
		FB.Login();
		ScoreData sd = new ScoreData();
		sd.init();
		sd.my_score = 42;
		Def.UserData[] friends = (Def.UserData[])typeof(ScoreData).GetField("friend_", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(sd);
		// Ranks 1, 4 and unranked are the social test's.
		foreach(int rank in new[] { 2, 49, 50 }) {
			for(int i = 0; i < 50; i++) {
				friends[i].id = i == rank - 1 ? FB.UserId : "f" + i;
			}
			sd.cal_score();
			Assert.False(sd.scale_img);
			// With 50 friends and a five-wide window, rank 2 shows indexes 0 to 4 and ranks 49 and
			// 50 show 45 to 49, so the window stays inside the list.
			Assert.Equal(Enumerable.Range(rank == 2 ? 0 : 45, 5).Select(i => friends[i]), sd.getShowList());
		}
	}

	[Fact]
	public void AHouseSaveStartsFreshWhenItCannotBeRead() {
		// Text that cannot be decoded and a 31-byte save, one more than house 1's 30 rooms, are
		// both dropped: room 1 starts at 1, room 30 at 0.
		foreach(string bad in new[] { "garbage", Save(new byte[31]) }) {
			PlayerPrefs.SetString("house1", bad);
			HouseSave fresh = new HouseSave(1);
			Assert.Equal(1, fresh.getRoomSave(0));
			Assert.Equal(0, fresh.getRoomSave(29));
		}
		byte[] kept = new byte[30];
		kept[0] = 3;
		kept[29] = 2;
		PlayerPrefs.SetString("house1", Save(kept));
		HouseSave hs = new HouseSave(1);
		Assert.Equal(3, hs.getRoomSave(0));
		Assert.Equal(2, hs.getRoomSave(29));
		hs.setRoomSave(1, 1);
		Assert.Equal(1, new HouseSave(1).getRoomSave(1));
		Assert.Equal(1, new HouseSave(2).getRoomSave(0));
	}

	[Fact]
	public void ALegacyStarKeyCountsOnlyWithoutGameData() {
		Utils.setGameData(5, 6);
		PlayerPrefs.SetInt("star", 9);
		Def.GameData gd = Utils.getGameData();
		Assert.Equal(new[] { 5, 6 }, new[] { gd.star, gd.gold });
		Assert.True(PlayerPrefs.HasKey("star"));
		Utils.setGameData(-1, 20);
		Utils.setGameData(8, -1);
		gd = Utils.getGameData();
		Assert.Equal(new[] { 8, 20 }, new[] { gd.star, gd.gold });
		PlayerPrefs.DeleteAll();
		gd = Utils.getGameData();
		// With nothing saved, both come back 0; with game data saved, the star key was neither
		// read nor removed.
		Assert.Equal(new[] { 0, 0 }, new[] { gd.star, gd.gold });
	}

	[Fact]
	public void EveryRoomOfEveryHouseIsValid() {
		Assert.True(Game.house_data.Count >= 7);
		for(int h = 0; h < Game.house_data.Count; h++) {
			HouseInterface house = Game.house_data[h];
			for(int r = 1; r <= house.getRoomCount(); r++) {
				Def.RoomData room = house.getRoom(r);
				string at = "house " + (h + 1) + " room " + r;
				Assert.True(room.data.GetLength(0) == room.height && room.data.GetLength(1) == room.width, at + ": size");
				List<int[]> doors = new List<int[]>();
				for(int i = 0; i < room.height; i++) {
					for(int j = 0; j < room.width; j++) {
						int v = room.data[i, j], links = v >> 4;
						// The high nibble holds the path links, exactly two, and each must also be
						// open in the low nibble.
						Assert.True(links < 16 && System.Numerics.BitOperations.PopCount((uint)links) == 2 && (v & links) == links, at + ": cell " + i + "," + j);
						for(int d = 0; d < 4; d++) {
							int ni = i + di[d], nj = j + dj[d];
							if(ni < 0 || nj < 0 || ni >= room.height || nj >= room.width) {
								if((links >> d & 1) != 0) {
									doors.Add(new[] { i, j, d });
								}
								continue;
							}
							int n = room.data[ni, nj];
							// Across an edge both cells agree: bit 4 + d here matches bit 7 - d,
							// that is 4 + (3 - d), in the neighbour, and likewise bit d with bit 3
							// - d.
							Assert.True((v >> 4 + d & 1) == (n >> 7 - d & 1) && (v >> d & 1) == (n >> 3 - d & 1), at + ": edge " + i + "," + j + " dir " + d);
						}
					}
				}
				Assert.True(doors.Count == 2, at + ": " + doors.Count + " doors");
				// Walks from the first door, leaving each cell by its link other than the one it
				// came in by; the cell count bounds the walk if the links loop.
				int ci = doors[0][0], cj = doors[0][1], from = doors[0][2], cells = 0;
				while(ci >= 0 && cj >= 0 && ci < room.height && cj < room.width && cells <= room.width * room.height) {
					cells++;
					int to = 0;
					while(to == from || (room.data[ci, cj] >> 4 + to & 1) == 0) {
						to++;
					}
					ci += di[to];
					cj += dj[to];
					from = 3 - to;
				}
				// The walk must cover every cell and leave by the second door: stepping back by 3
				// - from, the last move, lands on that door's cell.
				Assert.True(cells == room.width * room.height && ci - di[3 - from] == doors[1][0] && cj - dj[3 - from] == doors[1][1], at + ": path covers " + cells + " cells");
			}
		}
	}
}
