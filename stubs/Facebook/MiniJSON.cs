// A stand-in for the sign-in SDK's small JSON parser (Facebook.MiniJSON.Json); not the real thing.
// Parses with System.Text.Json into Dictionary<string, object>, List<object>, string, long, double, bool and null.
using System.Collections.Generic;
using System.Text.Json;

namespace Facebook.MiniJSON {
	public static class Json {
		public static object Deserialize(string json) {
			if(json == null) return null;
			using(JsonDocument doc = JsonDocument.Parse(json)) {
				return Convert(doc.RootElement);
			}
		}

		private static object Convert(JsonElement e) {
			switch(e.ValueKind) {
			case JsonValueKind.Object:
				Dictionary<string, object> dict = new Dictionary<string, object>();
				foreach(JsonProperty p in e.EnumerateObject()) dict[p.Name] = Convert(p.Value);
				return dict;
			case JsonValueKind.Array:
				List<object> list = new List<object>();
				foreach(JsonElement item in e.EnumerateArray()) list.Add(Convert(item));
				return list;
			case JsonValueKind.String:
				return e.GetString();
			case JsonValueKind.Number:
				long l;
				if(e.TryGetInt64(out l)) return l;
				return e.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
			}
		}
	}
}
