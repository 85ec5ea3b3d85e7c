using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Fixed data for one house, exposed through HouseInterface. All members return constants or
/// entries from db, and no method changes any state. The list is built as a field initializer, so
/// every new House5DB allocates all 3 rooms and their grids again.
/// </summary>
public class House5DB : HouseInterface {
	
	/// <summary>
	/// Rooms in the order they are numbered through getRoom, where room N is db[N-1]. Inserting,
	/// removing or reordering an entry renumbers every room after it. There are 3 entries, all
	/// 6x8. Each data grid is a rectangular int[,] whose first index is the row, so it has
	/// height rows of width values: eight inner braces of six numbers each. Keep width and
	/// height equal to data.GetLength(1) and data.GetLength(0), because nothing here checks that
	/// they agree. Every entry uses star=1, coin=10 and theme "wood", matching getTheme().
	/// </summary>
	private List<Def.RoomData> db=new List<Def.RoomData>(){
		new Def.RoomData(){star=1, width=6, height=8, coin=10, theme="wood", data=new int[,]{{204,174,206,110,102,170},{153,153,153,205,102,59},{157,155,157,95,110,171},{157,159,155,205,111,51},{63,95,55,95,103,170},{205,103,110,111,110,59},{157,206,175,207,111,171},{85,55,87,55,207,51}}},
		new Def.RoomData(){star=1, width=6, height=8, coin=10, theme="wood", data=new int[,]{{204,59,204,174,206,170},{85,175,159,95,63,155},{204,63,87,175,207,59},{93,111,174,155,157,207},{205,103,51,153,157,155},{93,110,174,159,159,155},{205,103,59,153,157,155},{85,102,103,55,87,51}}},
		new Def.RoomData(){star=1, width=6, height=8, coin=10, theme="wood", data=new int[,]{{102,174,206,174,206,170},{204,55,159,159,155,153},{93,174,155,85,63,155},{205,51,93,170,205,59},{153,204,175,159,87,171},{85,63,95,51,204,59},{204,111,111,170,93,171},{85,103,175,87,103,51}}}
	};
	
	/// <summary>
	/// Nothing to set up here: db is filled by its field initializer before this constructor body
	/// runs.
	/// </summary>
	public House5DB() {
	}
	
	/// <summary>
	/// Display name, returned as a fixed literal. It is independent of getShortName(), so changing
	/// one does not change the other.
	/// </summary>
	public string getName() {
		return "Beginner2";
	}
	
	/// <summary>
	/// Short code for this house, returned as a fixed literal.
	/// </summary>
	public string getShortName() {
		return "B02";
	}
	
	/// <summary>
	/// House-level theme. Each room in db also carries its own theme field, and here all of them
	/// hold the same "wood" value, so changing this string does not change the rooms.
	/// </summary>
	public string getTheme() {
		return "wood";
	}
	
	/// <summary>
	/// Rank string for this house, returned as a fixed literal.
	/// </summary>
	public string getHouseRank() {
		return "beginner";
	}
	
	/// <summary>
	/// Resources.Load looks the path up under a Resources folder, without a file extension. It
	/// returns null when no Sprite exists at that path, so callers get null rather than an
	/// exception if the asset is renamed or moved. The lookup runs on every call; nothing is stored
	/// in this class.
	/// </summary>
	public Sprite getPic(){
		return Resources.Load<Sprite>("_ui/house/house5");
	}
	
	/// <summary>
	/// Returns the constant 4. Its meaning is left to the code that reads HouseInterface.
	/// </summary>
	public int getRequireHouse() {
		return 4;
	}
	
	/// <summary>
	/// Returns the constant 133, in the same way as getRequireHouse.
	/// </summary>
	public int getRequireStar() {
		return 133;
	}
	
	/// <summary>
	/// Returns the constant 6. The house it points to is resolved by whatever code consumes
	/// HouseInterface, not here.
	/// </summary>
	public int getNextHouse() {
		return 6;
	}
	
	/// <summary>
	/// Counts the entries in db, which is 3 for the list as written. It changes automatically when
	/// rooms are added or removed, so callers looping from 1 to this value stay within the range
	/// getRoom accepts.
	/// </summary>
	public int getRoomCount() {
		return this.db.Count;
	}
	
	/// <summary>
	/// Returns the constant 0. Its meaning is left to the code that reads HouseInterface.
	/// </summary>
	public int getUnlockCoin() {
		return 0;
	}
	
	/// <summary>
	/// Room numbers are 1-based: room_no 1 returns the first entry in db, and room_no equal to
	/// getRoomCount() returns the last. A value of 0, a negative value or one above the count makes
	/// the List indexer throw ArgumentOutOfRangeException. No clamping or null result is offered.
	/// </summary>
	public Def.RoomData getRoom(int room_no) {
		return this.db[ room_no-1 ];
	}
}
