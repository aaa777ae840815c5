// Stand-in for the Unity engine's PlayerPrefs: kept in memory, written by Save to PlayerPrefs.json under Application.persistentDataPath and read back on first use.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public static class PlayerPrefs {
		// The file keeps each kind apart, so an int stays an int.
		class Saved { public Dictionary<string, int> ints = new(); public Dictionary<string, float> floats = new(); public Dictionary<string, string> strings = new(); }

		static Dictionary<string, object> _values;
		static string file => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

		static Dictionary<string, object> values {
			get {
				if (_values != null) return _values;
				_values = new Dictionary<string, object>();
				if (File.Exists(file)) {
					Saved s = JsonSerializer.Deserialize<Saved>(File.ReadAllText(file), options);
					foreach (var p in s.ints) _values[p.Key] = p.Value;
					foreach (var p in s.floats) _values[p.Key] = p.Value;
					foreach (var p in s.strings) _values[p.Key] = p.Value;
				}
				return _values;
			}
		}

		internal static void forget() { _values = null; }

		// For the host's listing (not Unity's API): key=value, one a line, by key.
		public static string dump() {
			var keys = new List<string>(values.Keys);
			keys.Sort(string.CompareOrdinal);
			return string.Join("\n", keys.ConvertAll(k => k + "=" + System.Convert.ToString(values[k], System.Globalization.CultureInfo.InvariantCulture)));
		}

		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }

		public static void Save() {
			var s = new Saved();
			foreach (var p in values) {
				if (p.Value is int i) s.ints[p.Key] = i;
				else if (p.Value is float f) s.floats[p.Key] = f;
				else s.strings[p.Key] = (string)p.Value;
			}
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(file, JsonSerializer.Serialize(s, options));
		}
	}
}
