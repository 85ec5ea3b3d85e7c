// A stand-in for the maker's library (dml.Utils); not the real thing.
// A value is saved as its type name, a colon, and its JSON: "System.Byte[]:\"AQI=\"".
using System;
using System.Text.Json;

namespace dml {
	public static class Utils {
		private static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		// The bool is accepted and has no effect.
		public static string encode(object value, bool flag) {
			return value.GetType().FullName + ":" + JsonSerializer.Serialize(value, value.GetType(), options);
		}

		// Throws when the string is not an encoded value.
		public static object decode(string text, bool flag) {
			int colon = text.IndexOf(':');
			if(colon < 0) throw new FormatException("not an encoded value");
			Type type = Type.GetType(text.Substring(0, colon), true);
			return JsonSerializer.Deserialize(text.Substring(colon + 1), type, options);
		}
	}
}
