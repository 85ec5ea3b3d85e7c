using UnityEngine;

/// <summary>
/// Shared game types: link directions, room data, saved game data and ranking entries.
/// </summary>
public class Def {
	/// <summary>
	/// Each value is its link bit (GameManager adds and takes them as ints); Utils.dir_mask gives
	/// them in this order from 0-3.
	/// </summary>
	public enum MoveDir {
		NORTH = 1,
		WEST = 2,
		EAST = 4,
		SOUTH = 8
	}

	/// <summary>
	/// One room: data is height rows of width cells, each the open sides (low 4 bits) and the
	/// solution's links (bits above them).
	/// </summary>
	public class RoomData {
		public int star;
		public int width;
		public int height;
		public int coin;
		public string theme;
		public int[,] data;
	}

	/// <summary>
	/// The saved stars and gold, stored through dml.Utils under Const.CONST_DATA.
	/// </summary>
	public class GameData {
		public int star;
		public int gold;
	}

	/// <summary>
	/// One ranking entry; an empty id marks an unused slot.
	/// </summary>
	public class UserData {
		public string id = string.Empty;
		public string name = string.Empty;
		public string score = string.Empty;
		public Texture tx;

		/// <summary>
		/// Keeps the fetched picture; an answer with an error leaves tx as it was.
		/// </summary>
		public void UserPictureCallback(FBResult result) {
			if(result.Error == null) {
				tx = result.Texture;
			}
		}
	}
}
