/*
 * Keeps one house's progress as one byte per room, loaded from PlayerPrefs under "house" plus the
 * id and written back on every change.
 */
using UnityEngine;

public class HouseSave {
	private int house_id;
	private byte[] house_save;

	/// <summary>
	/// Room save states; 2 is a room entered but not cleared.
	/// </summary>
	public enum HouseObj {
		UNLOCK = 0,
		UNFINISHED = 1,
		FINISHED = 3
	}

	public HouseSave(int id) {
		this.house_id = id;
		// The house list must already hold this id at index id-1, and its room count sets the
		// expected save length.
		int len = Global.getInst.getGameManager().house_data[id-1].getRoomCount();
		if(PlayerPrefs.HasKey("house" + house_id)) {
			try {
				house_save = (byte[])dml.Utils.decode(PlayerPrefs.GetString("house" + house_id, string.Empty), true);
				if(len != house_save.Length) {
					house_save = null;
				}
			} catch(System.Exception) {
			}
		}

		// Used when nothing is stored, decoding throws, or the stored length differs: every room
		// is 0 except room 0, which starts as UNFINISHED.
		if(house_save == null) {
			house_save = new byte[len];
			house_save[0] = 1;
		}
	}

	public int getHouseID() {
		return house_id;
	}

	public byte getRoomSave(int room_idx) {
		return house_save[room_idx];
	}

	public void setRoomSave(int room_idx, byte save) {
		house_save[room_idx] = save;
		PlayerPrefs.SetString("house" + house_id, dml.Utils.encode(house_save, true));
	}
}
