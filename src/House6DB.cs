using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Fixed data for one house, exposed through HouseInterface. All members return constants or
/// entries from db, and no method changes any state. The list is built as a field initializer, so
/// every new House6DB allocates all 3 rooms and their grids again.
/// </summary>
public class House6DB : HouseInterface {
	
	/// <summary>
	/// Rooms in the order they are numbered through getRoom, where room N is db[N-1]. Inserting,
	/// removing or reordering an entry renumbers every room after it. There are 3 entries, all
	/// 6x9. Each data grid is a rectangular int[,] whose first index is the row, so it has
	/// height rows of width values: nine inner braces of six numbers each. Keep width and
	/// height equal to data.GetLength(1) and data.GetLength(0), because nothing here checks that
	/// they agree. Every entry uses star=1, coin=10 and theme "wood", matching getTheme().
	/// </summary>
	private List<Def.RoomData> db=new List<Def.RoomData>(){
		new Def.RoomData(){star=1, width=6, height=9, coin=10, theme="wood", data=new int[,]{{204,174,206,174,95,170},{157,95,55,159,207,59},{85,175,206,51,85,171},{204,63,159,206,174,155},{93,171,85,63,95,51},{205,55,206,103,111,170},{85,174,159,206,103,51},{204,63,159,95,110,170},{85,103,55,207,103,51}}},
		new Def.RoomData(){star=1, width=6, height=9, coin=10, theme="wood", data=new int[,]{{204,174,206,102,110,170},{63,95,51,204,111,51},{205,111,174,95,111,170},{93,175,87,111,111,51},{205,63,206,111,111,170},{157,207,59,205,171,153},{153,153,205,59,153,153},{157,159,159,207,63,155},{85,51,153,85,103,51}}},
		new Def.RoomData(){star=1, width=6, height=9, coin=10, theme="wood", data=new int[,]{{204,102,110,110,110,170},{63,206,111,111,103,59},{205,55,207,171,204,171},{93,170,153,93,63,95},{205,63,95,175,207,171},{153,205,111,51,157,155},{157,159,207,174,159,155},{153,93,51,85,59,153},{85,103,102,102,103,51}}}
	};
	
	/// <summary>
	/// Nothing to set up here: db is filled by its field initializer before this constructor body
	/// runs.
	/// </summary>
	public House6DB() {
	}
	
	/// <summary>
	/// Display name, returned as a fixed literal. It is independent of getShortName(), so changing
	/// one does not change the other.
	/// </summary>
	public string getName() {
		return "Intermediate1";
	}
	
	/// <summary>
	/// Short code for this house, returned as a fixed literal.
	/// </summary>
	public string getShortName() {
		return "I01";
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
		return Resources.Load<Sprite>("_ui/house/house6");
	}
	
	/// <summary>
	/// Returns the constant 5. Its meaning is left to the code that reads HouseInterface.
	/// </summary>
	public int getRequireHouse() {
		return 5;
	}
	
	/// <summary>
	/// Returns the constant 136, in the same way as getRequireHouse.
	/// </summary>
	public int getRequireStar() {
		return 136;
	}
	
	/// <summary>
	/// Returns the constant 7. The house it points to is resolved by whatever code consumes
	/// HouseInterface, not here.
	/// </summary>
	public int getNextHouse() {
		return 7;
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
