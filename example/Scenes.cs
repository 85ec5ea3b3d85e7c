/*
 * Builds each scene's object tree in code from path strings. Build clears the path cache, makes
 * the Main and camera objects that every scene shares, then dispatches on the scene name to one
 * builder. O looks up or creates an object by an "a/b/c" path, making missing parents first, and
 * then applies the given parts in order. C, Sp, Menu, Close and the other helpers return those
 * parts as delegates that add and set up components. RegisterResources reuses the same helpers
 * through Prefab, which clears the cache and registers each prefab root with Resources.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What the engine would load from the game's scene and asset files: each scene's objects with
/// their components and inspector values, the prefabs and the blank art in Resources. One line an
/// object; "Off" marks an object inactive at load.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Prefix for children of the camera; its trailing slash lets paths be joined by plain
	/// concatenation, so Cam + "wait" is "Main Camera/wait".
	/// </summary>
	const string Cam = "Main Camera/";
	/// <summary>
	/// Path-to-object cache for the scene or prefab being built; Build and Prefab clear it, so
	/// paths from an earlier build are not reused.
	/// </summary>
	static readonly Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();

	/// <summary>The object at path (made with its parents when new), given the parts that follow.</summary>
	static GameObject O(string path, params Action<GameObject>[] parts) {
		GameObject go;
		// A second O call for the same path adds parts to the existing object instead of making a
		// duplicate; HouseSelectMenu's O("Main Camera", ...) adds a Tutorial to the camera that
		// Build already made.
		if(!made.TryGetValue(path, out go)) {
			// Example: "Main Camera/main_menu/play" cuts at the last slash, names the object
			// "play" and recurses on "Main Camera/main_menu". A path with no slash gives cut -1,
			// so Substring(0) keeps the whole path as the name and the object becomes a root.
			int cut = path.LastIndexOf('/');
			go = new GameObject(path.Substring(cut + 1));
			if(cut >= 0) {
				// Parents are made with no parts, so an intermediate path such as "Main
				// Camera/setting/bgm" becomes a bare, active object unless it is also named on its
				// own.
				go.transform.parent = O(path.Substring(0, cut)).transform;
			}
			made[path] = go;
		}
		// Parts run in the order given, also on a cached object, so repeating a component part for
		// the same path adds that component again.
		foreach(Action<GameObject> part in parts) {
			part(go);
		}
		return go;
	}

	/// <summary>
	/// Returns a part that adds a T and then, when init is given, passes the new component to it;
	/// with no init the component keeps its field defaults.
	/// </summary>
	static Action<GameObject> C<T>(Action<T> init = null) where T : Component, new() {
		return go => {
			T c = go.AddComponent<T>();
			if(init != null) {
				init(c);
			}
		};
	}

	/// <summary>
	/// Where Off comes before a component part, as for Cam + "novice", that component is added to
	/// an object that is already inactive.
	/// </summary>
	static readonly Action<GameObject> Off = go => go.SetActive(false);
	static readonly Action<GameObject> Btn = C<ButtonOP>();
	static readonly Action<GameObject> Text = C<TextMesh>();

	/// <summary>
	/// In Unity, Camera.main finds the camera through the MainCamera tag that Build sets with this
	/// helper.
	/// </summary>
	static Action<GameObject> Tag(string tag) {
		return go => go.tag = tag;
	}

	/// <summary>
	/// Sets the local position with z 0, so the place is relative to the parent; for root objects
	/// it is the world position.
	/// </summary>
	static Action<GameObject> At(float x, float y) {
		return go => go.transform.localPosition = new Vector3(x, y, 0);
	}

	/// <summary>
	/// The sprite carries only a name, which is what Play.Show prints for it.
	/// </summary>
	static Action<GameObject> Sp(string name) {
		return C<SpriteRenderer>(r => r.sprite = new Sprite(name));
	}

	/// <summary>
	/// Menu and Close each add their own script and then a ButtonOP to the same object, in that
	/// order.
	/// </summary>
	static Action<GameObject> Menu(MainMenu.ButtonStage stage) {
		return go => { C<MainMenu>(m => m.stage = stage)(go); Btn(go); };
	}

	static Action<GameObject> Close(bool open_rate = false) {
		return go => { C<MaidClose>(m => m.open_rate = open_rate)(go); Btn(go); };
	}

	/// <summary>
	/// Names are the base plus an index, e.g. Sprites("star", 3) gives "star 0", "star 1" and "star
	/// 2".
	/// </summary>
	static Sprite[] Sprites(string name, int count) {
		Sprite[] s = new Sprite[count];
		for(int i = 0; i < count; i++) {
			s[i] = new Sprite(name + " " + i);
		}
		return s;
	}

	/// <summary>Builds the named scene; the engine calls this on LoadLevel.</summary>
	public static void Build(string scene) {
		// Without this, O("Main") would return the object made by the previous scene or prefab
		// instead of making a new one.
		made.Clear();
		O("Main", C<Main>());
		// The camera sits at z -10 while builders place objects at z 0 through At.
		O("Main Camera", C<Camera>(), Tag("MainCamera"), go => go.transform.position = new Vector3(0, 0, -10));
		switch(scene) {
		case "StartGame": StartGame(); break;
		// Language has no builder of its own: just two LanguageSelect objects under the camera.
		case "Language": O(Cam + "en", C<LanguageSelect>()); O(Cam + "th", C<LanguageSelect>()); break;
		case "HouseSelectMenu": HouseSelectMenu(); break;
		case "HouseSelect": HouseSelect(); break;
		case "RoomSelect": RoomSelect(); break;
		case "MainGame": MainGame(); break;
		// An unknown name throws after Main and Main Camera have already been made.
		default: throw new ArgumentException("no such scene: " + scene);
		}
	}

	/// <summary>
	/// The board's parent "bottom" and its five rows, numbered 1 to 5, start inactive; each row
	/// gets name and score texts and a picture quad made of a MeshRenderer and a ClipMesh.
	/// </summary>
	static void ScoreBoard(string path) {
		O(path, C<ShowScore>(s => s.mode = ShowScore.showMode.BOTTOM));
		O(path + "/bottom", Off);
		for(int i = 1; i <= 5; i++) {
			O(path + "/bottom/" + i, Off);
			O(path + "/bottom/" + i + "/name", Text);
			O(path + "/bottom/" + i + "/pic", C<MeshRenderer>(), C<ClipMesh>());
			O(path + "/bottom/" + i + "/score", Text);
		}
	}

	static void StartGame() {
		O("HouseInit", C<HouseInit>());
		O("main_bgm", C<AudioSource>());
		O("facebook", C<FBInit>(), C<FbInitRank>(), C<FbInitSetting>());
		O(Cam + "main_menu", C<FirstRun>());
		O(Cam + "main_menu/play", Menu(MainMenu.ButtonStage.PLAY));
		// continue uses the same PLAY stage as play.
		O(Cam + "main_menu/continue", Menu(MainMenu.ButtonStage.PLAY));
		O(Cam + "main_menu/map", Menu(MainMenu.ButtonStage.MAP));
		O(Cam + "main_menu/map_first", C<StartButton>());
		O(Cam + "main_menu/social", Menu(MainMenu.ButtonStage.SOCIAL));
		O(Cam + "main_menu/language", C<LanguageSelect>(l => l.select = true));
		O(Cam + "main_menu/version", Text, C<ShowVersion>());
		O(Cam + "login_menu", Off);
		O(Cam + "login_menu/fb_login", Menu(MainMenu.ButtonStage.FB_LOGIN));
		O(Cam + "login_menu/guest", Menu(MainMenu.ButtonStage.GUEST));
		O(Cam + "social_menu", Off);
		O(Cam + "social_menu/back", Menu(MainMenu.ButtonStage.BACK));
		O(Cam + "social_menu/rate_us", Menu(MainMenu.ButtonStage.RATE_US));
		O(Cam + "social_menu/other_game", Menu(MainMenu.ButtonStage.OTHER_GAME));
		O(Cam + "social_menu/invite", Menu(MainMenu.ButtonStage.INVITE));
		O(Cam + "social_menu/facebook_page", Menu(MainMenu.ButtonStage.FACEBOOK_PAGE));
		O(Cam + "social_menu/achievement", Menu(MainMenu.ButtonStage.ACHIEVEMENT));
		O(Cam + "social_menu/publisher", C<SeldeRioButton>());
		O(Cam + "setting", C<FacebookData>());
		O(Cam + "setting/name", Text);
		O(Cam + "setting/user_pic", C<MeshRenderer>(), C<ClipMesh>());
		O(Cam + "setting/button", C<FbLoginButton>());
		O(Cam + "setting/button/login", C<FBLogin>(), Btn);
		O(Cam + "setting/button/logout", C<FBLogin>(), Btn);
		// A path with no parts makes a plain active object with no components.
		O(Cam + "setting/button/not_init");
		O(Cam + "setting/bgm/toggle", C<MusicSetting>(m => m.type = MusicSetting.MusicType.BGM), Btn);
		O(Cam + "setting/bgm/on");
		O(Cam + "setting/bgm/off");
		O(Cam + "setting/sound/toggle", C<MusicSetting>(m => m.type = MusicSetting.MusicType.SOUND), Btn);
		O(Cam + "setting/sound/on");
		O(Cam + "setting/sound/off");
		O(Cam + "setting/reset", C<ResetGame>());
		O(Cam + "wait", Off);
		ScoreBoard(Cam + "score");
		O(Cam + "slots/anchor", C<ScoreComponent>(s => s.pos = ScoreComponent.ScorePosition.DOWN));
	}

	static void HouseSelectMenu() {
		O("Main Camera", C<Tutorial>(t => t.stage = Tutorial.TutorialStage.HOUSE_SELECT));
		// Each rank string holds a slash, so "left/novice" makes a "left" parent with a "novice"
		// child under main_menu.
		foreach(string rank in new string[] { "left/novice", "left/intermediate", "right/beginner" }) {
			O(Cam + "main_menu/" + rank, Sp("rank " + rank), C<RankSelect>(), Btn);
			O(Cam + "main_menu/" + rank + "/play");
		}
		O(Cam + "main_menu/left/intermediate_tuto", Off);
		O(Cam + "main_menu/right/beginner_tuto", Off);
		O(Cam + "novice", Off, C<Tutorial>(t => t.stage = Tutorial.TutorialStage.HOUSE_SELECT));
		O(Cam + "beginner", Off);
		O(Cam + "intermediate", Off);
		// Maps house number to its panel; index 0 is null and never read since h starts at 1.
		// Houses 1 to 3 go under novice, 4 and 5 under beginner, 6 and 7 under intermediate.
		string[] panel = { null, "novice", "novice", "novice", "beginner", "beginner", "intermediate", "intermediate" };
		for(int h = 1; h <= 7; h++) {
			int idx = h;
			// x is -1.5 + 1.5 * ((h - 1) % 3): h=1 gives -1.5, h=2 gives 0, h=3 gives 1.5, and h=4
			// starts again at -1.5; y is always 1, so each panel's houses form one row.
			O(Cam + panel[h] + "/" + h, Sp("house " + h), C<HouseSelectMenu>(m => m.house_idx = idx), At(-1.5f + 1.5f * ((h - 1) % 3), 1));
			O(Cam + panel[h] + "/" + h + "/clear");
			O(Cam + panel[h] + "/" + h + "/play");
		}
		O(Cam + "novice/2_tuto", Off);
		O(Cam + "novice/3_tuto", Off);
		O(Cam + "main_ui/star/star_count", Text, C<StarCount>());
		O(Cam + "main_ui/coin/coin_count", Text, C<CoinCount>());
	}

	static void HouseSelect() {
		O(Cam + "move camera", C<MoveCamera>(m => m.auto_camera = true));
		// The unlock panel is kept so every HouseSelect on the map receives the same object.
		GameObject unlock = O(Cam + "house_unlock", Off, C<HouseUnlockInfo>());
		O(Cam + "house_unlock/name", Text);
		O(Cam + "house_unlock/star", Text);
		O("map", C<CameraToHouse>());
		for(int h = 1; h <= 7; h++) {
			int idx = h;
			// Houses alternate sides and climb by 2.5: h=1 sits at (-1.5, -3), h=2 at (1.5, -0.5)
			// and h=7 at (-1.5, 12).
			O("map/" + h, Sp("house " + h), C<HouseSelect>(s => { s.house_idx = idx; s.house_unlock = unlock; }), At(h % 2 == 0 ? 1.5f : -1.5f, -3 + 2.5f * (h - 1)));
			foreach(string badge in new string[] { "name", "lock", "new", "clear", "here" }) {
				// Only "name" gets a TextMesh; the other badges get an empty part and so are plain
				// objects.
				O("map/" + h + "/" + badge, badge == "name" ? Text : go => { });
			}
		}
		// The corner markers at (-4, -6) and (4, 16) lie outside the houses' y range of -3 to 12.
		O("BottomLeft", Tag("BottomLeft"), At(-4, -6));
		O("TopRight", Tag("TopRight"), At(4, 16));
		O("house_anim", C<Animator>(), C<HouseState>());
		// Seven sprites named "house_pic 0" to "house_pic 6".
		O("house_pic", C<SpriteRenderer>(), C<HouseSpriteControll>(c => c.houseSprite = Sprites("house_pic", 7)));
	}

	static void RoomSelect() {
		// Adds RoomLoad to the camera that Build already made.
		O("Main Camera", C<RoomLoad>());
		O(Cam + "move camera", C<MoveCamera>(m => m.sky = true));
		O(Cam + "room_unlock", Off);
		O(Cam + "room_unlock/unlock", C<RoomUnlock>(), Btn);
		O(Cam + "main_ui/coin/coin_count", Text, C<CoinCount>());
		O(Cam + "main_ui/star/star_count", Text, C<StarCount>());
		// map and sky are empty roots here.
		O("map");
		O("sky");
		O("TopRight", Tag("TopRight"), At(3, 0));
		O("BottomLeft", Tag("BottomLeft"), At(-3, -5));
		O("tutorial", C<Tutorial>(t => t.stage = Tutorial.TutorialStage.ROOM_SELECT));
	}

	static void MainGame() {
		// Both scripts are added disabled, since init runs right after AddComponent.
		O("Main Camera", C<Tutorial>(t => { t.stage = Tutorial.TutorialStage.RULE; t.enabled = false; }), C<ReadyGo>(r => r.enabled = false));
		O(Cam + "setting");
		O(Cam + "maid_run", Off, At(-4.7f, 0), C<MoveMaid>());
		O(Cam + "wait", Off);
		O(Cam + "buy_success", Off);
		O(Cam + "buy_fail", Off);
		O(Cam + "shop_data/my_coin/coin", Text, C<CoinCount>());
		O(Cam + "shop_data/bonus", Text, C<ShopBonus>(b => b.per = 10));
		O(Cam + "shop_data/my_gold", Text, C<ShopBonus>(b => b.my_gold = true));
		O(Cam + "shop_data/gold_1000", Text, C<Price>(p => p.product_id = "gold_1000"));
		O(Cam + "result", C<RoomClean>());
		O(Cam + "result/res_b_num", C<SpriteRenderer>());
		O(Cam + "result/next", C<NextGame>());
		O(Cam + "result/share_room", C<ShareButton>(s => s.type = ShareButton.ShareType.ROOM));
		O(Cam + "rate/maid_talk/android", Menu(MainMenu.ButtonStage.RATE_US));
		O(Cam + "rate/close", Close());
		O(Cam + "share/post", C<ShareButton>(s => s.type = ShareButton.ShareType.HOUSE));
		O(Cam + "share/close", Close(true));
		ScoreBoard(Cam + "score");
		O(Cam + "maid_help/coin/coin_count", Text, C<CoinCount>());
		foreach(MaidHelp.MaidHelpMode mode in new MaidHelp.MaidHelpMode[] { MaidHelp.MaidHelpMode.DOOR, MaidHelp.MaidHelpMode.WAY, MaidHelp.MaidHelpMode.ALL }) {
			// The enum name, lowered, becomes the path, e.g. DOOR gives "Main
			// Camera/maid_help/door"; the init lambdas capturing mode run within these O calls.
			string path = Cam + "maid_help/" + mode.ToString().ToLower();
			O(path, C<MaidHelp>(m => m.mode = mode), Btn);
			O(path + "/price", Text, C<MaidPrice>(p => p.mode = mode));
		}
		O(Cam + "maid_help/close", Close());
		O(Cam + "maid_notice/coin/coin_count", Text, C<CoinCount>());
		O(Cam + "maid_notice/maid_talk/shop", C<ShopButton>());
		O(Cam + "maid_notice/maid_talk/shop/shop", Btn);
		O(Cam + "maid_notice/maid_talk/shop/not_ready");
		O(Cam + "maid_notice/maid_talk/close_shop", Close());
		O(Cam + "maid_notice/maid_talk/notice_help1");
		O(Cam + "maid_notice/maid_talk/notice_help2");
		O(Cam + "maid_notice/maid_talk/notice_help3");
		O(Cam + "maid_notice/maid_talk/close", Close());
		O(Cam + "buy_lock", C<BuyLockButton>());
		O(Cam + "buy_lock/buy", C<TryBuy>(t => t.type = TryBuy.ProductType.BUY_LOCK), Btn);
		O(Cam + "buy_lock/not_ready");
		O(Cam + "buy_lock/restore", C<Restore>());
		O(Cam + "buy_lock/price", Text, C<Price>(p => p.product_id = "feature.lock"));
		O(Cam + "buy_lock/close", Close());
		O(Cam + "not_buy_yet/close", Close());
		O(Cam + "maid_thx/close", Close());
		O(Cam + "cant_buy/maid_talk/try", C<TryBuy>());
		O(Cam + "cant_buy/close", Close());
		O(Cam + "main_ui/star/star_count", Text, C<StarCount>());
		O(Cam + "main_ui/room", Text, C<HouseAndRoom>());
		O(Cam + "main_ui/maid", C<MaidCall>(), Btn);
		O(Cam + "main_ui/lock", C<LockTable>());
		O(Cam + "main_ui/restart", C<RestartGame>());
		O(Cam + "main_ui/restore", C<RestartGame>(r => r.reset = false));
		O(Cam + "main_ui/zoom", C<ResetZoom>());
		O("main", C<MakeStage>(), C<PinchZoom>());
		O("line", C<LineRenderer>());
		O("PRITAZA_ADS", C<ShowFullAds>());
		O("IAP_listener", C<IAP_listener>());
	}

	/// <summary>Builds a prefab (its root named after the path's last part) and registers it.</summary>
	static GameObject Prefab(string res, params Action<GameObject>[] parts) {
		// After this clear, following O calls whose paths start with the root's name, such as
		// "floor_data/layer_floor", attach children to this prefab until the next Prefab or Build.
		made.Clear();
		// "_model/floor_data" gives a root named "floor_data"; the resource key keeps the full
		// path.
		GameObject go = O(res.Substring(res.LastIndexOf('/') + 1), parts);
		Resources.Register(res, go);
		return go;
	}

	/// <summary>Registers the prefabs and the blank art that the scripts load.</summary>
	public static void RegisterResources() {
		Prefab("_model/floor_data");
		foreach(string layer in new string[] { "floor", "full", "wall", "mark", "lock", "draw", "hint" }) {
			O("floor_data/layer_" + layer);
		}
		Prefab("_model/floor", C<SpriteRenderer>(), C<FloorData>());
		foreach(string plain in new string[] { "floor_out_room", "full", "wall", "ground", "roof" }) {
			Prefab("_model/" + plain, C<SpriteRenderer>());
		}
		Prefab("_model/draw", C<SpriteRenderer>(), C<DrawData>());
		Prefab("_model/mark", C<SpriteRenderer>(), C<MarkData>());
		Prefab("_model/hint", C<SpriteRenderer>(), C<HintData>());
		O("hint/wrong", C<SpriteRenderer>());
		// One animation clip named "cloud"; the child "cloud" holds the sprite.
		Prefab("_model/cloud", C<Animation>(a => a.clips.Add("cloud")));
		O("cloud/cloud", C<SpriteRenderer>());
		Prefab("_model/room", C<SpriteRenderer>(), C<RoomSelect>());
		O("room/number", C<SpriteNumber>());
		O("room/star_count", C<SpriteRenderer>());
		O("room/star");
		O("room/cross");
		O("room/star_pass", Off);
		O("room/cross_pass", Off);
		O("room/here");
		Prefab("_model/rule");
		O("rule/text", Text, C<HintPage>(h => h.type = HintPage.PageActionType.TEXT));
		O("rule/left", C<HintPage>(h => h.type = HintPage.PageActionType.LEFT));
		O("rule/right", C<HintPage>(h => h.type = HintPage.PageActionType.RIGHT));
		O("rule/hint1");
		O("rule/hint2", Off);
		O("rule/hint3", Off);
		// These prefabs are bare roots with no components.
		foreach(string empty in new string[] { "point", "point_move", "delete", "reset", "multiline", "lock", "maid_hint", "ready_go_en", "ready_go_th" }) {
			Prefab("_model/" + empty);
		}
		// wall gets 64 sprites, star and floor 3 each, the other arrays 16.
		Prefab("_theme/_room/wood", C<RoomTheme>(t => {
			t.wall = Sprites("wall", 64);
			t.line = Sprites("line", 16);
			t.del = Sprites("del", 16);
			t.mark = Sprites("mark", 16);
			t.m_lock = Sprites("lock", 16);
			t.right = Sprites("right", 16);
			t.wrong = Sprites("wrong", 16);
			t.star = Sprites("star", 3);
			t.floor = Sprites("floor", 3);
			t.short_line = new Texture[] { new Texture2D(64, 16) { name = "short_line 0" }, new Texture2D(64, 16) { name = "short_line 1" } };
			t.full = new Sprite("full");
			t.hilight = new Sprite("hilight");
		}));
		Prefab("_theme/_house/wood", C<HouseTheme>(t => {
			t.wall = new Sprite("house wall");
			t.roof = new Sprite("roof");
			t.ground = new Sprite("ground");
			t.cloud = new Sprite("cloud");
			t.door = Sprites("door", 4);
			t.room_number = Sprites("number", 10);
			t.star = Sprites("door star", 3);
			t.star_pass = Sprites("door star_pass", 3);
		}));
		for(int h = 1; h <= 7; h++) {
			// Registers "_ui/house/house1" to "_ui/house/house7", the path form House3DB.getPic
			// loads for house 3.
			Resources.Register("_ui/house/house" + h, new Sprite("house " + h));
		}
		Resources.Register("_ui/facebook", new Texture2D(128, 128) { name = "facebook" });
		Resources.Register("_ui/guest", new Texture2D(128, 128) { name = "guest" });
		Resources.Register("_bgm/title", new AudioClip { name = "title" });
		Resources.Register("_bgm/main", new AudioClip { name = "main" });
		Resources.Register("_sound/clear", new AudioClip { name = "clear" });
	}
}
