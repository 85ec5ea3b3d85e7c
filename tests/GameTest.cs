using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game keeps static state (Global, PlayerPrefs, the sign-in stand-in), so tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts at StartGame, as the host starts the game, with nothing saved, signed out,
/// nothing bought, and the log captured.
/// </summary>
public abstract class GameTest {
	static bool started;
	protected const string Cam = "Main Camera/";
	protected readonly StringWriter log = new StringWriter();

	protected GameTest() {
		Console.SetOut(log);
		PlayerPrefs.DeleteAll();
		FB.Logout();
		Environment.SetEnvironmentVariable("FB_USER_ID", null);
		Environment.SetEnvironmentVariable("FB_USER_NAME", null);
		Environment.SetEnvironmentVariable("FB_DECLINE", null);
		dml.IAP.instance.SetPurchased("feature.lock", false);
		HintPage.hint_page = 1;
		if(!started) {
			started = true;
			Play.Start();
			return;
		}
		Global.setLanguage(null);
		// The cached HouseSave of the last house would outlive the wiped prefs.
		typeof(GameManager).GetField("hs_cache", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Game, null);
		Do("load StartGame");
	}

	protected static GameManager Game {
		get { return Global.getInst.getGameManager(); }
	}

	protected static string Do(string command) {
		return Play.Run(command);
	}

	protected static GameObject Obj(string path) {
		return Play.Find(path);
	}

	/// <summary>Whether the object at path is active in the scene.</summary>
	protected static bool Shown(string path) {
		return GameObject.Find(path) != null;
	}

	protected static string Text(string path) {
		return Obj(path).GetComponent<TextMesh>().text;
	}

	protected static string SpriteOf(string path) {
		Sprite s = Obj(path).GetComponent<SpriteRenderer>().sprite;
		return s == null ? null : s.name;
	}

	/// <summary>Starts room r of house h as the game does on continue: the saved position is loaded.</summary>
	protected static void PlayRoom(int h, int r) {
		PlayerPrefs.SetInt("first_play", 1);
		PlayerPrefs.SetInt("curHouse", h);
		PlayerPrefs.SetInt("curRoom", r);
		Do("load StartGame");
		Do("click " + Cam + "main_menu/continue");
		Do("frames 2");
	}

	/// <summary>
	/// The room's solution as the cells of one drag ("draw i - j", from outside the first door
	/// to outside the other), followed from the links in the high bits of the room data.
	/// </summary>
	protected static List<string> SolutionPath(Def.RoomData room) {
		int[] di = { -1, 0, 0, 1 }, dj = { 0, -1, 1, 0 };
		int i = -1, j = -1, from = -1;
		List<string> path = new List<string>();
		for(int a = 0; a < room.height && from < 0; a++) {
			for(int b = 0; b < room.width && from < 0; b++) {
				for(int d = 0; d < 4; d++) {
					int ni = a + di[d], nj = b + dj[d];
					bool outside = ni < 0 || nj < 0 || ni >= room.height || nj >= room.width;
					if(outside && ((room.data[a, b] >> 4) & (1 << d)) != 0) {
						path.Add("draw " + ni + " - " + nj);
						i = a;
						j = b;
						from = d;
						break;
					}
				}
			}
		}
		while(true) {
			path.Add("draw " + i + " - " + j);
			if(i < 0 || j < 0 || i >= room.height || j >= room.width) {
				return path;
			}
			int links = (room.data[i, j] >> 4) & ~(1 << from);
			int d = 0;
			while((links & (1 << d)) == 0) {
				d++;
			}
			i += di[d];
			j += dj[d];
			from = 3 - d;
		}
	}

	protected static void Drag(IEnumerable<string> cells) {
		Do("drag " + string.Join(", ", cells));
	}
}
