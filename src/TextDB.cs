using System.Collections.Generic;

/// <summary>
/// The game's texts in English and Thai; _.T picks the language.
/// </summary>
public class TextDB {
	public enum TextType {
		ROOM_CLEAN_NAME,
		ROOM_CLEAN_CAPTION,
		ROOM_CLEAN_MESSAGE,
		SHOP_BONUS,
		SHOP_MY_GOLD
	}

	public class TextData {
		public string en;
		public string th;
	}

	/// <summary>
	/// ROOM_CLEAN_MESSAGE slots: {0} the room's stars, {1} the room label, {2} the total stars.
	/// SHOP_BONUS is followed by the percent.
	/// </summary>
	private static Dictionary<TextType, TextData> db = new Dictionary<TextType, TextData>
	{
		{ TextType.ROOM_CLEAN_NAME, new TextData{en="Room cleaned!", th="ทำความสะอาดห้องเสร็จแล้ว!"} },
		{ TextType.ROOM_CLEAN_CAPTION, new TextData{en="One line through every tile, from door to door.", th="ลากเส้นเดียวผ่านทุกช่อง จากประตูถึงประตู"} },
		{ TextType.ROOM_CLEAN_MESSAGE, new TextData{en="I got {0} stars in room {1}! {2} stars in total.", th="ฉันได้ {0} ดาวในห้อง {1}! รวมทั้งหมด {2} ดาว"} },
		{ TextType.SHOP_BONUS, new TextData{en="Bonus ", th="โบนัส "} },
		{ TextType.SHOP_MY_GOLD, new TextData{en="My coins", th="เหรียญของฉัน"} },
	};

	public static TextData getText(TextType type) {
		return db[type];
	}
}
