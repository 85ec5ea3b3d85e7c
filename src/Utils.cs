/*
 * Static helpers shared across the game. They cache the player's name and picture, with a Facebook
 * fetch chain; test four-direction link bitmasks; lock drags to one axis; scale rooms to the
 * screen; check house unlock rules against saved progress; keep packed star and gold totals in
 * PlayerPrefs; and run the share flow. Fetching runs GetUserData, then callbackUserName, then
 * getUserPicture, then callbackUserPic, with the "wait" overlay hidden at the end. Sharing runs
 * LoginForShare, then CallShare, either directly or after the login callback, then a post, then
 * CallbackFeed. share_type_ carries the choice across these asynchronous callbacks.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.MiniJSON;

public class Utils {
	public static string default_user_name = "Guest";
	private static string user_name = default_user_name;
	public static Texture default_user_pic = Resources.Load("_ui/facebook") as Texture;
	private static Texture user_pic = default_user_pic;

	public static string FeedLink = string.Empty;
	public static string FeedLinkName = string.Empty;
	public static string FeedLinkCaption = string.Empty;
	public static string FeedLinkDescription = string.Empty;
	public static string FeedPicture = string.Empty;
	public static string FeedActionName = string.Empty;
	public static string FeedActionLink = string.Empty;
	public static bool IncludeFeedProperties = false;

	public static Dictionary<string, string[]> FeedProperties = new Dictionary<string, string[]>();

	/// <summary>
	/// When logged in, returns the saved "user_name" preference, falling back to "Guest". Otherwise
	/// returns the in-memory name, which starts as default_user_name and changes only through
	/// SetUserFirstName.
	/// </summary>
	public static string initUserName() {
		if(FBInit.fb_init && FB.IsLoggedIn){
			return PlayerPrefs.GetString("user_name", "Guest");
		}else{
			return user_name;
		}
	}

	/// <summary>
	/// Turns a direction index into a one-bit mask. For example, index 2 gives 4.
	/// </summary>
	public static int dir_mask(int dir) {
		return 1 << dir;
	}

	/// <summary>
	/// dir is already a mask value, not an index. For example, data 5 with mask 4 gives true.
	/// </summary>
	public static bool checkLink(int data, Def.MoveDir dir) {
		return (data & (int)dir) != 0;
	}

	/// <summary>
	/// True once two of the low four bits are set. For example, 5 (bits 0 and 2) returns true at i
	/// = 2, while 8 returns false. Higher bits are ignored because only masks 1, 2, 4 and 8 are
	/// tested.
	/// </summary>
	public static bool moveFull(int data){
		int count = 0;
		for(int i=0;i<4;i++){
			if(checkLink(data, (Def.MoveDir)dir_mask(i))) count ++;
			if(count >= 2) return true;
		}
		return false;
	}
	
	/// <summary>
	/// True if any of the low four bits is set. For example, 16 returns false.
	/// </summary>
	public static bool moveOne(int data){
		int count = 0;
		for(int i=0;i<4;i++){
			if(checkLink(data, (Def.MoveDir)dir_mask(i))) count ++;
			if(count >= 1) return true;
		}
		return false;
	}
	
	/// <summary>
	/// Keeps only the larger movement axis and resets z to 0. A tie counts as horizontal. For
	/// example, from (0,0) to (3,-2) gives (3,0).
	/// </summary>
	public static Vector3 LockAxis(Vector3 pos_start, Vector3 pos_end) {
		float dx = pos_end.x - pos_start.x;
		float dy = pos_end.y - pos_start.y;
		
		if(Mathf.Abs(dx) >= Mathf.Abs(dy)) {
			return new Vector3(pos_end.x, pos_start.y, 0);
		}else {
			return new Vector3(pos_start.x, pos_end.y, 0);
		}
	}

	/// <summary>
	/// Returns a scale relative to a 6×10 cell layout sized to the screen height. For a 600×1000
	/// screen, a cell is 100. A room with w 7 and h 9 gives min_w 600/8 = 75 and min_h 1000/11 ≈
	/// 90.9, so the result is 0.75. A room with w 3 and h 5 keeps both at 100, giving 1.0.
	/// </summary>
	public static float MinScaleRoom(int w, int h) {

		float def_w = 6;
		float def_h = 10;

		float convert_size = Screen.height / def_h;

		float min_w = convert_size;
		float min_h = convert_size;

		float judge = 0;

		if(w + 2 > def_w) {
			min_w = (Screen.width) / (float)(w+1);
		}
		
		if(h + 3 > def_h) {
			min_h = (Screen.height) / (float)(h+2);
		}

		judge = Mathf.Min(min_w, min_h);

		return judge / convert_size;
	}

	/// <summary>
	/// house_idx is 1-based. Returns true only when the star total meets the requirement and the
	/// house's "_stat" preference is still 0, so a house already past state 0 returns false.
	/// </summary>
	public static bool CheckHouseUnlockByStar(int house_idx) {
		List<HouseInterface> house_data = Global.getInst.getGameManager().house_data;

		int require = house_data[house_idx-1].getRequireStar();
		int star = Utils.getGameData().star;
		string house_name = house_data[house_idx-1].getName();
		
		if(star >= require && PlayerPrefs.GetInt(house_name + "_stat", 0) == 0) {
			return true;
		}else {
			return false;
		}
	}

	/// <summary>
	/// The prerequisite index from getRequireHouse is also 1-based.
	/// </summary>
	public static bool CheckHouseUnlockByHouse(int house_idx) {
		List<HouseInterface> house_data = Global.getInst.getGameManager().house_data;
		
		int prev_house_idx = house_data[house_idx-1].getRequireHouse();
		if(prev_house_idx == 0) { //first house
			return true;
		}
		
		string prev_house_name = house_data[prev_house_idx-1].getName();
		if(PlayerPrefs.GetInt(prev_house_name + "_stat", 0) == 3) { //unlocked
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Same rule as the star check, using the stored gold total against the house's coin price.
	/// </summary>
	public static bool CheckHouseUnlockByCoin(int house_idx) {
		List<HouseInterface> house_data = Global.getInst.getGameManager().house_data;
		
		int unlock_coin = house_data[house_idx-1].getUnlockCoin();
		int coin = Utils.getGameData().gold;
		string house_name = house_data[house_idx-1].getName();

		if(coin >= unlock_coin && PlayerPrefs.GetInt(house_name + "_stat", 0) == 0) {
			return true;
		}else {
			return false;
		}
	}

	public static bool isFBInstalled() {
		return Global.getInst.isPackageInstalled("com.facebook.katana");
	}

	public static string GetUserFirstName()
	{
		return initUserName();
	}

	/// <summary>
	/// Sets the user's first name and notifies observers of the change.
	/// </summary>
	public static void SetUserFirstName(string name)
	{
		user_name = name;
		PlayerPrefs.SetString("user_name", user_name);

		Transform obj_setting = Camera.main.transform.Find("setting");
		if(obj_setting != null && obj_setting.GetComponent<FacebookData>() != null) {
			obj_setting.GetComponent<FacebookData>().UpdateName();
		}
	}

	public static Texture GetUserPic()
	{
		return user_pic;
	}

	/// <summary>
	/// Sets the user's picture and notifies observers of the change.
	/// </summary>
	public static void SetUserPic(Texture pic)
	{
		user_pic = pic;

		Transform obj_setting = Camera.main.transform.Find("setting");
		if(obj_setting != null && obj_setting.GetComponent<FacebookData>() != null) {
			obj_setting.GetComponent<FacebookData>().UpdatePic();
		}
	}

	public static void GetUserData()
	{
		FB.API ("me?fields=first_name", Facebook.HttpMethod.GET, callbackUserName);
	}
	
	/// <summary>
	/// On an error, the overlay is hidden here and the chain stops before the picture request. On
	/// success, the overlay stays up until callbackUserPic. The name is read from the "first_name"
	/// key of the JSON reply.
	/// </summary>
	private static void callbackUserName(FBResult result) {
		if (result.Error != null)
		{
			if(Camera.main.transform.Find("wait").gameObject.activeInHierarchy){
				Camera.main.transform.Find("wait").gameObject.SetActive(false);
			}
			return;
		}

		var dict = Json.Deserialize(result.Text) as Dictionary<string, object>;
		SetUserFirstName(dict["first_name"].ToString());

		getUserPicture();
	}

	public static void getUserPicture() {
		FB.API (Utils.GetPictureURL(FB.UserId, 128, 128), Facebook.HttpMethod.GET, callbackUserPic);
	}

	/// <summary>
	/// The overlay is hidden first on every path. Errors and a logged-out user fall back to the
	/// default picture, and only a successful fetch goes on to request scores.
	/// </summary>
	private static void callbackUserPic(FBResult result) {
		if(Camera.main.transform.Find("wait").gameObject.activeInHierarchy){
			Camera.main.transform.Find("wait").gameObject.SetActive(false);
		}
		
		if (result.Error != null )
		{
			SetUserPic(default_user_pic);
			return;
		}
		else if (!FB.IsLoggedIn)
		{
			SetUserPic (default_user_pic);
			return;
		}
		
		SetUserPic (result.Texture);
		Global.getInst.getScoreData().CallScore();
	}

	/// <summary>
	/// Returns an empty list when the reply has no "data" key; "data" itself is cast to a list, so
	/// it must be a JSON array.
	/// </summary>
	public static List<object> DeserializeScores(string response)
	{
		var dict = Json.Deserialize (response) as Dictionary<string, object>;
		object rawScores ;
		List<object> scores = new List<object> ();
		if (dict.TryGetValue ("data", out rawScores))
		{
			scores = (List<object>)(rawScores);
		}
		
		return scores;
	}

	/// <summary>
	/// For an id of "123" with 128 by 128, this gives
	/// "/123/picture?g&amp;width=128&amp;height=128". It also saves the id under "user_id" as a
	/// side effect.
	/// </summary>
	public static string GetPictureURL(string facebookID, int? width = null, int? height = null, string type = null)
	{
		string url = string.Format("/{0}/picture", facebookID);
		string query = width != null ? "&width=" + width.ToString() : "";
		query += height != null ? "&height=" + height.ToString() : "";
		query += type != null ? "&type=" + type : "";
		if (query != "") url += ("?g" + query);
		PlayerPrefs.SetString("user_id", facebookID);
		return url;
	}

	/// <summary>
	/// Removes bit no_bit and shifts the higher bits down. For example, data 13 (1101) with no_bit
	/// 1: h = 3&lt;&lt;1 = 6 and l = 1, giving 7 (111).
	/// </summary>
	public static int get3Bit(int data, int no_bit) {
		int h = data >> (no_bit+1) << no_bit;
		int l = data & ((1 << no_bit) - 1);
		return h | l;
	}
	
	/// <summary>
	/// Packs bit lb into bit 0 and bit hb into bit 1. For example, data 10 (1010) with lb 1 and hb
	/// 3 gives 2|1 = 3.
	/// </summary>
	public static int get2Bit(int data, int lb, int hb) {
		int l = ( data >> lb ) & 0x1;
		int h = ( data >> (hb-1) ) & 0x2;
		return h | l;
	}
	
	/// <summary>
	/// Offsets by 16 plus 4 per direction. For example, wall 2 with dir 1 gives 22.
	/// </summary>
	public static int getCornerWall(int wall, int dir) {
		return wall + 16 + dir * 4;
	}
	
	/// <summary>
	/// Offsets by 32 plus 8 per direction. For example, wall 2 with dir 1 gives 42.
	/// </summary>
	public static int getSideWall(int wall, int dir) {
		return wall + 32 + dir * 8;
	}
	
	public static Def.GameData getGameData() {
		Def.GameData res = new Def.GameData();
		// On first use, any legacy "star" value is moved into a new packed record with gold 0, and
		// the old key is deleted so this runs only once.
		if(!PlayerPrefs.HasKey(Const.CONST_DATA)) {
			int old_star = 0;
			if(PlayerPrefs.HasKey("star")){
				old_star = PlayerPrefs.GetInt("star", 0);
				PlayerPrefs.DeleteKey("star");
			}
			setGameData(old_star, 0);
		}
		res = (Def.GameData)dml.Utils.decode(PlayerPrefs.GetString(Const.CONST_DATA), true);

		return res;
	}

	/// <summary>
	/// Passing -1 for either value keeps the stored value for it, which needs a saved record;
	/// getGameData creates one. For example, setGameData(-1, 50) keeps the stars and sets gold to
	/// 50.
	/// </summary>
	public static void setGameData(int star, int gold){
		Def.GameData data = new Def.GameData();
		if(star == -1) {
			Def.GameData old = (Def.GameData)dml.Utils.decode(PlayerPrefs.GetString(Const.CONST_DATA), true);
			data.star = old.star;
		}else{
			data.star = star;
		}
		
		if(gold == -1) {
			Def.GameData old = (Def.GameData)dml.Utils.decode(PlayerPrefs.GetString(Const.CONST_DATA), true);
			data.gold = old.gold;
		}else{
			data.gold = gold;
		}
		
		PlayerPrefs.SetString(Const.CONST_DATA, dml.Utils.encode(data, true));
	}

	private static ShareButton.ShareType share_type_;

	/// <summary>
	/// The overlay is shown at once. A logged-in user shares straight away; otherwise login asks
	/// for permissions and the flow continues in CBLoginForShare.
	/// </summary>
	public static void LoginForShare(ShareButton.ShareType type) {
		Camera.main.transform.Find("wait").gameObject.SetActive(true);
		share_type_ = type;
		if(FB.IsLoggedIn) {
			CallShare(share_type_);
		}else {
			FB.Login ("email,user_friends,publish_actions", CBLoginForShare);
		}
	}

	/// <summary>
	/// A failed login just hides the overlay. On success, the profile fetch and the share start
	/// together, and each later hides the overlay through its own callback.
	/// </summary>
	private static void CBLoginForShare(FBResult result) {
		Camera.main.transform.Find("wait").gameObject.SetActive(false);
		if(result.Error == null){
			PlayerPrefs.SetInt("user_friends_permission", 1);
			GetUserData();
			CallShare(share_type_);
		}
	}

	private static void CallShare(ShareButton.ShareType type) {
		// Shows the overlay again because CBLoginForShare has just hidden it.
		Camera.main.transform.Find("wait").gameObject.SetActive(true);
		if(type == ShareButton.ShareType.HOUSE) {
			ShareHouse();
		}else if(type == ShareButton.ShareType.ROOM) {
			ShareRoom();
		}
	}
	
	/// <summary>
	/// Posts an action whose "house" field is a page address built from the current house's short
	/// name; getHouse is 1-based.
	/// </summary>
	private static void ShareHouse() {
		var data = new Dictionary<string, string>();
		data["house"] = "http://game.example/facebook/share/"+Global.getInst.getGameManager().house_data[Global.getInst.getGameManager().getHouse()-1].getShortName()+".html";
		data["fb:explicitly_shared"] = "true";
		FB.API("/me/linemaidsaga:clean", Facebook.HttpMethod.POST, CallbackFeed, data);
	}

	private static void ShareRoom() {
		var data = new Dictionary<string, string>();
		data["link"] = "http://game.example/" + Global.getLanguage();
		data["name"] = @_.T(TextDB.TextType.ROOM_CLEAN_NAME);
		data["caption"] = @_.T(TextDB.TextType.ROOM_CLEAN_CAPTION);
		// The message template is filled with the stars earned in the current room, the room label
		// from GetRoomNumber, and the saved star total.
		data["message"] = string.Format( @_.T(TextDB.TextType.ROOM_CLEAN_MESSAGE), Global.getInst.getGameManager().data.star, GetRoomNumber(), getGameData().star );
		data["picture"] = "http://game.example/facebook/share/star"+Global.getInst.getGameManager().data.star+".png";
		string actionLinks = "{name: \"play\", link: \"http://game.example/\"}";
		data["actions"] = actionLinks;
		FB.API("/me/feed", Facebook.HttpMethod.POST, CallbackFeed, data);
	}

	/// <summary>
	/// After a successful post, logs an analytics event and moves on: a house share closes the maid
	/// UI, and a room share starts the next game. On an error, only the overlay is hidden.
	/// </summary>
	private static void CallbackFeed(FBResult result) {
		Camera.main.transform.Find("wait").gameObject.SetActive(false);
		if(result.Error == null) {
			if(share_type_ == ShareButton.ShareType.HOUSE) {
				Analytics.getTracker().sendEvent("post_house", Global.getInst.getGameManager().house_data[Global.getInst.getGameManager().getHouse()-1].getShortName(), string.Empty);
				MaidClose.CloseMaidUI(true);
			}else if(share_type_ == ShareButton.ShareType.ROOM) {
				Analytics.getTracker().sendEvent("post_room", GetRoomNumber(), string.Empty);
				NextGame.GoToNextGame();
			}
		}
	}

	/// <summary>
	/// Pads the room to three digits. For example, short name "A" and room 7 give "A -&gt; 007".
	/// </summary>
	public static string GetRoomNumber() {
		return string.Format("{0} -> {1:000}", Global.getInst.getGameManager().house_data[Global.getInst.getGameManager().getHouse()-1].getShortName(), Global.getInst.getGameManager().getRoom());
	}
}
