using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The host example: does what the engine and the asset files would do. It starts the game at
/// StartGame, then reads commands, one a line, and runs one frame after each input command.
/// </summary>
public static class Play {
	static bool set_up;

	/// <summary>Registers the art and the scene builder, then loads the first scene and runs a frame.</summary>
	public static void Start(string prefs_file = null) {
		if(!set_up) {
			set_up = true;
			Scenes.RegisterResources();
			Engine.sceneBuilder = Scenes.Build;
		}
		if(prefs_file != null) {
			PlayerPrefs.UseFile(prefs_file);
		}
		Engine.LoadFirstScene("StartGame");
		Engine.Frame();
	}

	/// <summary>An active object by "root/child/..." path, or by name at any depth.</summary>
	public static GameObject Find(string path) {
		GameObject go = GameObject.Find(path.Trim());
		if(go == null) {
			throw new ArgumentException("no active object: " + path);
		}
		return go;
	}

	/// <summary>
	/// Runs one command; returns what it prints (empty for input commands). When a command loads a
	/// scene, one more frame runs, so the new scene has started when the command returns.
	/// </summary>
	public static string Run(string line) {
		int loads = Engine.levelCount;
		string output = Command(line);
		if(Engine.levelCount != loads) {
			Engine.Frame();
		}
		return output;
	}

	static string Command(string line) {
		line = line.Trim();
		int space = line.IndexOf(' ');
		string cmd = space < 0 ? line : line.Substring(0, space);
		string arg = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
		switch(cmd) {
		case "click":
			Engine.Press(Find(arg));
			Engine.Release();
			Engine.Frame();
			break;
		case "drag":
			string[] path = arg.Split(',');
			Engine.Press(Find(path[0]));
			Engine.Frame();
			foreach(string p in path.Skip(1)) {
				Engine.MoveTo(Find(p));
				Engine.Frame();
			}
			Engine.Release();
			Engine.Frame();
			break;
		case "frames":
			for(int i = int.Parse(arg); i > 0; i--) {
				Engine.Frame();
			}
			break;
		case "key":
			Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
			Engine.Frame();
			break;
		case "pinch":
			Vector2 mid = new Vector2(Screen.width / 2f, Screen.height / 2f);
			Vector2 apart = new Vector2(50, 0);
			Input.SetTouches(mid - apart, mid + apart);
			Engine.Frame();
			apart = apart * float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture);
			Input.SetTouches(mid - apart, mid + apart);
			Engine.Frame();
			Input.SetTouches();
			Engine.Frame();
			break;
		case "show":
			StringBuilder sb = new StringBuilder();
			foreach(GameObject go in arg == string.Empty ? Engine.Roots.Where(r => r.activeSelf) : new GameObject[] { Find(arg) }) {
				Show(go, 0, sb);
			}
			return sb.ToString();
		case "prefs":
			return string.Concat(PlayerPrefs.All().OrderBy(p => p.Key).Select(p => p.Key + " = " + p.Value + "\n"));
		case "load":
			Application.LoadLevel(arg);
			Engine.Frame();
			break;
		case "":
			break;
		default:
			throw new ArgumentException("unknown command: " + cmd);
		}
		return string.Empty;
	}

	/// <summary>The text view: an active object a line, with its sprite, text, line, texture, clip or state.</summary>
	static void Show(GameObject go, int depth, StringBuilder sb) {
		sb.Append(new string(' ', depth * 2)).Append(go.name);
		SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
		if(sr != null && sr.sprite != null) {
			sb.Append(" [").Append(sr.sprite.name).Append(sr.color == Color.white ? "" : ", pressed").Append("]");
		}
		TextMesh tm = go.GetComponent<TextMesh>();
		if(tm != null) {
			sb.Append(" \"").Append(tm.text).Append("\"");
		}
		LineRenderer lr = go.GetComponent<LineRenderer>();
		if(lr != null) {
			sb.Append(" line ").Append(lr.positions[0]).Append(" - ").Append(lr.positions[1]);
		}
		Renderer rd = go.GetComponent<Renderer>();
		if(rd != null && rd.material.mainTexture != null) {
			sb.Append(" texture ").Append(rd.material.mainTexture.name);
		}
		AudioSource au = go.GetComponent<AudioSource>();
		if(au != null && au.clip != null) {
			sb.Append(" clip ").Append(au.clip.name).Append(au.isPlaying ? " playing" : " stopped");
		}
		Animator an = go.GetComponent<Animator>();
		if(an != null) {
			sb.Append(" state ").Append(an.GetInteger("state"));
		}
		if(go.transform.localScale != Vector3.one) {
			sb.Append(" scale ").Append(go.transform.localScale);
		}
		sb.Append("\n");
		foreach(Transform child in go.transform) {
			if(child.gameObject.activeSelf) {
				Show(child.gameObject, depth + 1, sb);
			}
		}
	}

	public static void Main(string[] args) {
		int at = Array.IndexOf(args, "--prefs");
		Start(at >= 0 && at + 1 < args.Length ? args[at + 1] : null);
		string line;
		while((line = Console.ReadLine()) != null && line.Trim() != "quit") {
			try {
				Console.Write(Run(line));
			} catch(Exception e) {
				Console.WriteLine("error: " + e.Message);
			}
		}
	}
}
