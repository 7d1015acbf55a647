// Stand-in for Unity (UnityEngine): PlayerPrefs, kept in a file (PlayerPrefs.txt or $PLAYERPREFS_FILE).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	// File: one "key<TAB>type<TAB>value" line per entry, type i/f/s; \\, \t, \n, \r escaped.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> sValues;

		static string FilePath
		{
			get {
				string p = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
				return string.IsNullOrEmpty(p) ? "PlayerPrefs.txt" : p;
			}
		}

		static Dictionary<string, object> Values
		{
			get {
				if (sValues != null) return sValues;
				sValues = new Dictionary<string, object>();
				if (!File.Exists(FilePath)) return sValues;
				foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8)) {
					string[] f = line.Split('\t');
					if (f.Length != 3) continue;
					string v = Unescape(f[2]);
					if (f[1] == "i") sValues[Unescape(f[0])] = int.Parse(v, CultureInfo.InvariantCulture);
					else if (f[1] == "f") sValues[Unescape(f[0])] = float.Parse(v, CultureInfo.InvariantCulture);
					else sValues[Unescape(f[0])] = v;
				}
				return sValues;
			}
		}

		internal static void Reload() { sValues = null; }

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			var b = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length) {
					c = s[++i];
					c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
				}
				b.Append(c);
			}
			return b.ToString();
		}

		public static void Save()
		{
			var b = new StringBuilder();
			foreach (KeyValuePair<string, object> e in Values) {
				string type = e.Value is int ? "i" : e.Value is float ? "f" : "s";
				string v = e.Value is float ? ((float)e.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(e.Value, CultureInfo.InvariantCulture);
				b.Append(Escape(e.Key)).Append('\t').Append(type).Append('\t').Append(Escape(v)).Append('\n');
			}
			string tmp = FilePath + ".tmp";
			File.WriteAllText(tmp, b.ToString(), new UTF8Encoding(false));
			File.Move(tmp, FilePath, true);
		}

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		/// <summary>
		/// Each Set rewrites the whole file at once, while Unity keeps changes in memory until Save
		/// is called or the application quits.
		/// </summary>
		static void Set(string key, object value) { Values[key] = value; Save(); }

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static void DeleteAll() { Values.Clear(); Save(); }
	}
}
