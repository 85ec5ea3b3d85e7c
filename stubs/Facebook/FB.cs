// A stand-in for the social sign-in SDK the scripts call (FB, FBResult, HttpMethod); not the real thing.
// One local user signs in, and API answers at once from a small graph, kept in memory or in FB_GRAPH's file.
using System;
using System.Collections.Generic;
using System.IO;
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

	// Every user's posted score and name, the signed-in session and the count of posts; kept in
	// the file that FB_GRAPH names, else for the whole process.
	private class Graph {
		public Dictionary<string, Score> scores = new Dictionary<string, Score>();
		public string user_id;
		public string user_name;
		// The permissions the user granted at sign-in; posting needs publish_actions.
		public HashSet<string> granted = new HashSet<string>();
		public int posts;
	}

	private static readonly JsonSerializerOptions fields = new JsonSerializerOptions { IncludeFields = true };
	private static Graph graph = new Graph();

	private static string GraphFile {
		get { return Environment.GetEnvironmentVariable("FB_GRAPH"); }
	}

	private static void Save() {
		if(!string.IsNullOrEmpty(GraphFile)) File.WriteAllText(GraphFile, JsonSerializer.Serialize(graph, fields));
	}

	public static bool IsLoggedIn {
		get { return graph.user_id != null; }
	}

	public static string UserId {
		get { return graph.user_id ?? string.Empty; }
	}

	/// <summary>Brings back the graph and the session kept in FB_GRAPH's file, as the SDK keeps its session.</summary>
	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null) {
		if(!string.IsNullOrEmpty(GraphFile) && File.Exists(GraphFile)) graph = JsonSerializer.Deserialize<Graph>(File.ReadAllText(GraphFile), fields);
		if(onInitComplete != null) onInitComplete();
	}

	/// <summary>
	/// The body is empty here, whereas the SDK's ActivateApp logs an app activation event.
	/// </summary>
	public static void ActivateApp() {
	}

	/// <summary>Signs in the local user; the permissions that FB_DECLINE names are not granted.</summary>
	public static void Login(string scope = "", FacebookDelegate callback = null) {
		string id = Environment.GetEnvironmentVariable("FB_USER_ID");
		string name = Environment.GetEnvironmentVariable("FB_USER_NAME");
		string declined = Environment.GetEnvironmentVariable("FB_DECLINE") ?? string.Empty;
		graph.user_id = string.IsNullOrEmpty(id) ? "1" : id;
		graph.user_name = string.IsNullOrEmpty(name) ? Environment.UserName : name;
		graph.granted.UnionWith(scope.Split(',').Except(declined.Split(',')));
		Save();
		if(callback != null) callback(new FBResult(JsonSerializer.Serialize(new { user_id = graph.user_id })));
	}

	public static void Logout() {
		graph.user_id = null;
		graph.user_name = null;
		graph.granted.Clear();
		Save();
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
			return new FBResult(JsonSerializer.Serialize(new { first_name = graph.user_name }));
		}
		if(method == HttpMethod.GET && path.EndsWith("/picture")) {
			int w = args.ContainsKey("width") ? int.Parse(args["width"]) : 50;
			int h = args.ContainsKey("height") ? int.Parse(args["height"]) : 50;
			// The texture is blank and of the asked size, whereas the Graph API sends back the
			// user's profile image.
			return new FBResult(string.Empty, null, new Texture2D(w, h) { name = "picture " + path.Split('/')[0] });
		}
		if(path == "me/scores") {
			if(method == HttpMethod.GET) {
				return ScoreList(graph.scores.Where(s => s.Key == graph.user_id));
			}
			long score;
			if(formData == null || !formData.ContainsKey("score") || !long.TryParse(formData["score"], out score)) {
				return new FBResult(null, "no score");
			}
			graph.scores[graph.user_id] = new Score { score = score, name = graph.user_name };
			Save();
			return new FBResult("true");
		}
		if(method == HttpMethod.GET && path == "app/scores") {
			return ScoreList(graph.scores.OrderByDescending(s => s.Value.score));
		}
		if(method == HttpMethod.POST && (path == "me/feed" || (path.StartsWith("me/") && path.Contains(':')))) {
			if(!graph.granted.Contains("publish_actions")) return new FBResult(null, "publish_actions not granted");
			string id = graph.user_id + "_" + (++graph.posts);
			Save();
			// The post is only counted and logged here; unlike the Graph API, nothing is published
			// to any feed.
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
