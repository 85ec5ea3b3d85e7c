// A stand-in for the social sign-in SDK the scripts call (FB, FBResult, HttpMethod); not the real thing.
// One local user signs in, and API answers at once from a small in-memory graph.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using Facebook;

namespace Facebook {
	public enum HttpMethod {
		GET,
		POST,
	}

	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isGameShown);
	public delegate void FacebookDelegate(FBResult result);
}

public class FBResult {
	public string Text { get; private set; }
	public string Error { get; private set; }
	public Texture2D Texture { get; private set; }

	public FBResult(string text, string error = null, Texture2D texture = null) {
		Text = text;
		Error = error;
		Texture = texture;
	}
}

public static class FB {
	private class Score {
		public long score;
		public string name;
	}

	private static string user_id;
	private static string user_name;
	// The permissions the user granted at sign-in; posting needs publish_actions.
	private static HashSet<string> granted = new HashSet<string>();
	// Kept for the whole process: scores stay when the user signs out.
	private static Dictionary<string, Score> scores = new Dictionary<string, Score>();
	private static List<Dictionary<string, string>> posts = new List<Dictionary<string, string>>();

	public static bool IsLoggedIn {
		get { return user_id != null; }
	}

	public static string UserId {
		get { return user_id ?? string.Empty; }
	}

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null) {
		if(onInitComplete != null) onInitComplete();
	}

	public static void ActivateApp() {
	}

	public static void Login(string scope = "", FacebookDelegate callback = null) {
		string id = Environment.GetEnvironmentVariable("FB_USER_ID");
		string name = Environment.GetEnvironmentVariable("FB_USER_NAME");
		user_id = string.IsNullOrEmpty(id) ? "1" : id;
		user_name = string.IsNullOrEmpty(name) ? Environment.UserName : name;
		granted.UnionWith(scope.Split(','));
		if(callback != null) callback(new FBResult(JsonSerializer.Serialize(new { user_id = user_id })));
	}

	public static void Logout() {
		user_id = null;
		user_name = null;
		granted.Clear();
	}

	public static void API(string query, HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null) {
		FBResult result = Answer(query, method, formData);
		if(callback != null) callback(result);
	}

	private static FBResult Answer(string query, HttpMethod method, Dictionary<string, string> formData) {
		if(!IsLoggedIn) return new FBResult(null, "not signed in");

		int q = query.IndexOf('?');
		string path = (q < 0 ? query : query.Substring(0, q)).Trim('/');
		Dictionary<string, string> args = new Dictionary<string, string>();
		if(q >= 0) {
			foreach(string pair in query.Substring(q + 1).Split('&')) {
				int e = pair.IndexOf('=');
				if(e > 0) args[pair.Substring(0, e)] = pair.Substring(e + 1);
			}
		}

		if(method == HttpMethod.GET && path == "me") {
			return new FBResult(JsonSerializer.Serialize(new { first_name = user_name }));
		}
		if(method == HttpMethod.GET && path.EndsWith("/picture")) {
			int w = args.ContainsKey("width") ? int.Parse(args["width"]) : 50;
			int h = args.ContainsKey("height") ? int.Parse(args["height"]) : 50;
			return new FBResult(string.Empty, null, new Texture2D(w, h));
		}
		if(path == "me/scores") {
			if(method == HttpMethod.GET) {
				return ScoreList(scores.Where(s => s.Key == user_id));
			}
			long score;
			if(formData == null || !formData.ContainsKey("score") || !long.TryParse(formData["score"], out score)) {
				return new FBResult(null, "no score");
			}
			scores[user_id] = new Score { score = score, name = user_name };
			return new FBResult("true");
		}
		if(method == HttpMethod.GET && path == "app/scores") {
			return ScoreList(scores.OrderByDescending(s => s.Value.score));
		}
		if(method == HttpMethod.POST && (path == "me/feed" || (path.StartsWith("me/") && path.Contains(':')))) {
			if(!granted.Contains("publish_actions")) return new FBResult(null, "publish_actions not granted");
			Dictionary<string, string> post = new Dictionary<string, string>(formData ?? new Dictionary<string, string>());
			string id = user_id + "_" + (posts.Count + 1);
			post["id"] = id;
			post["path"] = path;
			posts.Add(post);
			Debug.Log("FB post " + id + " to /" + path + ": " + string.Join(", ", (formData ?? new Dictionary<string, string>()).Select(p => p.Key + "=" + p.Value)));
			return new FBResult(JsonSerializer.Serialize(new { id = id }));
		}
		return new FBResult(null, "unknown request: " + query);
	}

	private static FBResult ScoreList(IEnumerable<KeyValuePair<string, Score>> list) {
		var data = list.Select(s => new { score = s.Value.score, user = new { id = s.Key, name = s.Value.name } }).ToList();
		return new FBResult(JsonSerializer.Serialize(new { data = data }));
	}
}
