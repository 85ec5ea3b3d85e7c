// A stand-in for the maker's library device calls (dml.Native); not the real thing.
using System;
using System.Globalization;
using UnityEngine;

namespace dml {
	public static class Native {
		// "th-TH", "en-US" or, from LANG=th_TH.UTF-8, "th_TH"; "en" when the OS gives none or "C".
		public static string GetSystemLanguage() {
			string l = CultureInfo.CurrentUICulture.Name;
			if(string.IsNullOrEmpty(l)) l = (Environment.GetEnvironmentVariable("LANG") ?? "").Split('.')[0];
			if(l == "" || l == "C") l = "en";
			return l;
		}

		public static void ShareText(string text, string subject, string chooserTitle) {
			Debug.Log("Share (" + chooserTitle + "): " + subject + ": " + text);
		}
	}
}
