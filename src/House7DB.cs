using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Fixed data for one house, exposed through HouseInterface. All members return constants or
/// entries from db, and no method changes any state. The list is built as a field initializer, so
/// every new House7DB allocates all 3 rooms and their grids again.
/// </summary>
public class House7DB : HouseInterface {
	
	/// <summary>
	/// Rooms in the order they are numbered through getRoom, where room N is db[N-1]. Inserting,
	/// removing or reordering an entry renumbers every room after it. There are 3 entries, all
	/// 6x9. Each data grid is a rectangular int[,] whose first index is the row, so it has
	/// height rows of width values: nine inner braces of six numbers each. Keep width and
	/// height equal to data.GetLength(1) and data.GetLength(0), because nothing here checks that
	/// they agree. Every entry uses star=1, coin=10 and theme "wood", matching getTheme().
	/// </summary>
	private List<Def.RoomData> db=new List<Def.RoomData>(){
		new Def.RoomData(){star=1, width=6, height=9, coin=10, theme="wood", data=new int[,]{{204,174,206,174,206,170},{157,87,63,87,63,155},{85,174,207,102,111,51},{204,63,155,204,111,170},{93,175,159,159,207,59},{205,51,157,155,93,171},{93,170,157,159,207,59},{205,63,159,155,85,171},{85,171,85,55,206,51}}},
		new Def.RoomData(){star=1, width=6, height=9, coin=10, theme="wood", data=new int[,]{{204,170,204,170,204,170},{63,87,63,159,155,153},{205,110,111,63,159,155},{157,207,111,171,153,153},{93,55,207,63,155,153},{205,102,59,205,63,155},{85,110,103,51,205,59},{204,111,102,174,95,171},{85,103,174,87,103,51}}},
		new Def.RoomData(){star=1, width=6, height=9, coin=10, theme="wood", data=new int[,]{{204,174,206,174,206,170},{157,155,157,155,153,153},{157,159,159,155,157,155},{157,95,63,95,63,155},{93,175,207,111,111,51},{205,59,85,111,111,170},{85,171,204,111,111,51},{174,159,159,207,171,204},{85,51,85,51,85,51}}}
	};
	
	/// <summary>
	/// Nothing to set up here: db is filled by its field initializer before this constructor body
	/// runs.
	/// </summary>
	public House7DB() {
	}
	
	/// <summary>
	/// Display name, returned as a fixed literal. It is independent of getShortName(), so changing
	/// one does not change the other.
	/// </summary>
	public string getName() {
		return "Intermediate2";
	}
	
	/// <summary>
	/// Short code for this house, returned as a fixed literal.
	/// </summary>
	public string getShortName() {
		return "I02";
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
		return "intermediate";
	}
	
	/// <summary>
	/// Resources.Load looks the path up under a Resources folder, without a file extension. It
	/// returns null when no Sprite exists at that path, so callers get null rather than an
	/// exception if the asset is renamed or moved. The lookup runs on every call; nothing is stored
	/// in this class.
	/// </summary>
	public Sprite getPic(){
		return Resources.Load<Sprite>("_ui/house/house7");
	}
	
	/// <summary>
	/// Returns the constant 6. Its meaning is left to the code that reads HouseInterface.
	/// </summary>
	public int getRequireHouse() {
		return 6;
	}
	
	/// <summary>
	/// Returns the constant 139, in the same way as getRequireHouse.
	/// </summary>
	public int getRequireStar() {
		return 139;
	}
	
	/// <summary>
	/// Returns the constant 0: this is the last house, so no house follows it. What 0 means is
	/// resolved by whatever code consumes HouseInterface, not here.
	/// </summary>
	public int getNextHouse() {
		return 0;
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
