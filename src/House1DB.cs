/*
 * Supplies a fixed catalogue of thirty rooms, plus fixed name, theme, picture and requirement
 * values, through the HouseInterface methods. The rooms sit in one list built once per instance by
 * a collection initializer. getRoomCount reports the list's size and getRoom maps a 1-based room
 * number onto it, so callers walking the rooms must use the two together. Every other getter
 * returns a constant or loads a sprite, and no shown code adds to or removes from the list after
 * construction.
 */
using UnityEngine;
using System.Collections.Generic;

public class House1DB :  HouseInterface {


	/// <summary>
	/// Each entry's data grid has height rows and width columns: the first is 2 by 2, and the
	/// 3-wide, 4-high entries hold four rows of three values. Entries run in non-decreasing size:
	/// one 2x2, four 3x3, then five each of 3x4, 3x5, 4x4, 4x5 and 4x6. All have star 1, coin 10
	/// and theme wood. The cell values are kept exactly as given, and changing width or height
	/// without reshaping data makes the two disagree.
	/// </summary>
	private List<Def.RoomData> db = new List<Def.RoomData>
	{
		new Def.RoomData{star=1, width=2, height=2, coin=10, theme="wood", data=new int[,]{
			{ 93,170},
			{205, 51},
		} },
		new Def.RoomData{star=1, width=3, height=3, coin=10, theme="wood", data=new int[,]{
			{157,206, 59},
			{153, 93,171},
			{ 85,103, 51},
		} },
		new Def.RoomData{star=1, width=3, height=3, coin=10, theme="wood", data=new int[,]{
			{204,110,51},
			{85,111,170},
			{102,103,59},
		} },
		new Def.RoomData{star=1, width=3, height=3, coin=10, theme="wood", data=new int[,]{
			{157,206, 170},
			{153,157, 155},
			{ 85, 55, 87},
		} },
		new Def.RoomData{star=1, width=3, height=3, coin=10, theme="wood", data=new int[,]{
			{170,204, 170},
			{ 93, 55, 155},
			{205,102, 59},
		} },
		new Def.RoomData{star=1, width=3, height=4, coin=10, theme="wood", data=new int[,]{
			{204,102, 110},
			{157,206, 171},
			{ 85, 63, 155},
			{204,103, 51},
		} },
		new Def.RoomData{star=1, width=3, height=4, coin=10, theme="wood", data=new int[,]{
			{204, 110, 170},
			{ 93, 171, 153},
			{205, 63, 155},
			{ 87, 171, 153},
		} },
		new Def.RoomData{star=1, width=3, height=4, coin=10, theme="wood", data=new int[,]{
			{206, 174, 206},
			{ 59, 153, 153},
			{205,  63, 155},
			{ 85, 103, 51},
		} },
		new Def.RoomData{star=1, width=3, height=4, coin=10, theme="wood", data=new int[,]{
			{110, 102,170},
			{205, 174,155},
			{153, 153,153},
			{157,  87, 59},
		} },
		new Def.RoomData{star=1, width=3, height=4, coin=10, theme="wood", data=new int[,]{
			{ 85, 110,170},
			{204, 103, 63},
			{ 93, 110,171},
			{103, 103, 51},
		} },
		new Def.RoomData{star=1, width=3, height=5, coin=10, theme="wood", data=new int[,]{
			{174, 206,170},
			{ 85,  63,155},
			{204, 103, 59},
			{157, 206,171},
			{ 85,  55,155},
		} },
		new Def.RoomData{star=1, width=3, height=5, coin=10, theme="wood", data=new int[,]{
			{204, 110,170},
			{157, 207, 59},
			{ 51, 153,205},
			{204,  63,155},
			{ 85, 103, 55},
		} },
		new Def.RoomData{star=1, width=3, height=5, coin=10, theme="wood", data=new int[,]{
			{153, 204,170},
			{159, 159,155},
			{153, 153,153},
			{157, 159,155},
			{ 85,  55, 87},
		} },
		new Def.RoomData{star=1, width=3, height=5, coin=10, theme="wood", data=new int[,]{
			{204, 110, 59},
			{157, 207,171},
			{153, 153,153},
			{ 93,  51,153},
			{103, 102, 55},
		} },
		new Def.RoomData{star=1, width=3, height=5, coin=10, theme="wood", data=new int[,]{
			{204, 110,170},
			{157, 207, 63},
			{153, 153,205},
			{157,  95, 63},
			{ 85, 103,171},
		} },
		new Def.RoomData{star=1, width=4, height=4, coin=10, theme="wood", data=new int[,]{
			{204,63, 95,170},
			{93,171,205, 59},
			{205,63, 95,171},
			{ 85,103,103, 51},
		} },
		new Def.RoomData{star=1, width=4, height=4, coin=10, theme="wood", data=new int[,]{
			{204,174,95,170},
			{ 51, 93,175,159},
			{204,103, 59,153},
			{ 85,102,103, 51},
		} },
		new Def.RoomData{star=1, width=4, height=4, coin=10, theme="wood", data=new int[,]{
			{204,102,110,170},
			{157,206,175,155},
			{157,159, 95, 51},
			{153, 85,111,102},
		} },
		new Def.RoomData{star=1, width=4, height=4, coin=10, theme="wood", data=new int[,]{
			{204,174, 87,170},
			{157, 87,110, 59},
			{ 85,110,103,171},
			{102,103,102, 55},
		} },
		new Def.RoomData{star=1, width=4, height=4, coin=10, theme="wood", data=new int[,]{
			{204,174, 87,170},
			{157, 87,102, 59},
			{159,206,110,171},
			{ 85, 63,207, 51},
		} },

		new Def.RoomData{star=1, width=4, height=5, coin=10, theme="wood", data=new int[,]{
			{204,110,110,170},
			{ 93,175,207, 51},
			{171,153, 85,170},
			{157,155,204, 59},
			{ 87, 55, 87,171},
		} },
		new Def.RoomData{star=1, width=4, height=5, coin=10, theme="wood", data=new int[,]{
			{ 85,110,111,170},
			{204,103,175,155},
			{ 93,170, 85, 59},
			{205, 63,206,171},
			{ 85,103, 55, 87},
		} },
		new Def.RoomData{star=1, width=4, height=5, coin=10, theme="wood", data=new int[,]{
			{204,174,207, 59},
			{157,155, 93,171},
			{ 63,159,207, 59},
			{205, 59, 85,171},
			{ 85,103,102, 51},
		} },
		new Def.RoomData{star=1, width=4, height=5, coin=10, theme="wood", data=new int[,]{
			{204, 63,206,170},
			{ 93,171,157,159},
			{205, 63,155,153},
			{157,207, 55,155},
			{ 85, 51,204, 59},
		} },
		new Def.RoomData{star=1, width=4, height=5, coin=10, theme="wood", data=new int[,]{
			{204,175,159,206},
			{157, 95, 59,153},
			{ 93,175,207, 59},
			{207, 51, 93,171},
			{ 85,102,103, 51},
		} },
		new Def.RoomData{star=1, width=4, height=6, coin=10, theme="wood", data=new int[,]{
			{204,170, 85,170},
			{159, 95,170,153},
			{ 85,171,157,155},
			{204, 63, 95, 59},
			{157,207,175,207},
			{ 85, 55, 87, 51},
		} },

		new Def.RoomData{star=1, width=4, height=6, coin=10, theme="wood", data=new int[,]{
			{204,102,110,170},
			{ 93,170,205, 59},
			{205, 63, 87,175},
			{157,207,170,153},
			{ 93, 51,157,155},
			{103,102, 55, 87},
		} },
		new Def.RoomData{star=1, width=4, height=6, coin=10, theme="wood", data=new int[,]{
			{204,174,206,170},
			{159, 95, 51,153},
			{ 85,171,204, 59},
			{174,159, 95,171},
			{157,155,205, 59},
			{ 85, 55, 87,171},
		} },
		new Def.RoomData{star=1, width=4, height=6, coin=10, theme="wood", data=new int[,]{
			{204,174,206,170},
			{157,155,157, 87},
			{153,157, 95,170},
			{157, 95,171,157},
			{ 93,175,159,155},
			{103, 59, 85, 51},
		} },
		new Def.RoomData{star=1, width=4, height=6, coin=10, theme="wood", data=new int[,]{
			{204,111,102,170},
			{153,205,174, 87},
			{ 93, 55, 95,170},
			{111,174,207, 59},
			{205, 51, 93,175},
			{ 85,102,103, 51},
		} },
	};

	/// <summary>
	/// Takes no arguments, because the room list is already filled by its field initializer before
	/// this body runs.
	/// </summary>
	public House1DB(){}

	/// <summary>
	/// These four return constant strings, and getTheme matches the theme set on every room in the
	/// list.
	/// </summary>
	public string getName () { return "Tutorial"; }
	public string getShortName () { return "N01"; }
	public string getTheme () { return "wood"; }
	public string getHouseRank () { return "tutorial"; }
	/// <summary>
	/// Loads the sprite again on each call with no caching; Unity's Resources.Load returns null
	/// when no sprite exists at that path.
	/// </summary>
	public Sprite getPic () {return Resources.Load<Sprite>("_ui/house/house1");}


	/// <summary>
	/// This one, getRequireStar and getUnlockCoin all return zero, and getNextHouse returns the
	/// constant 2.
	/// </summary>
	public int getRequireHouse () { return 0; }
	public int getRequireStar () { return 0;}
	public int getNextHouse () { return 2; }
	/// <summary>
	/// Returns 30 for the list as built, which is also the highest valid argument to getRoom.
	/// </summary>
	public int getRoomCount () { return this.db.Count; }
	public int getUnlockCoin () { return 0; }
	/// <summary>
	/// Room numbers are 1-based: room_no 1 gives db[0] and room_no 30 gives db[29]. Passing 0, a
	/// negative number or anything above getRoomCount throws ArgumentOutOfRangeException from the
	/// List indexer.
	/// </summary>
	public Def.RoomData getRoom(int room_no) { return this.db[room_no-1]; }
}
