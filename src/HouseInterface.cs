using UnityEngine;

/// <summary>
/// One house: its names, theme, picture, unlock rules and rooms. Room numbers are 1-based.
/// </summary>
public interface HouseInterface {
	string getName();
	string getShortName();
	string getTheme();
	string getHouseRank();
	Sprite getPic();
	int getRequireHouse();
	int getRequireStar();
	int getNextHouse();
	int getRoomCount();
	int getUnlockCoin();
	Def.RoomData getRoom(int room_no);
}
