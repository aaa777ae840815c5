// Stand-in for the Unity engine's Resources: Load reads Resources/<path>.json beside the program into the ScriptableObject class its "type" names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public static class Resources {
		// Unity hands out the same asset on each load.
		internal static Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static Object Load(string path) {
			if (loaded.TryGetValue(path, out Object o)) return o;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			if (!File.Exists(file)) return null;
			string json = File.ReadAllText(file);
			using (JsonDocument doc = JsonDocument.Parse(json)) {
				Type type = Loop.findType(doc.RootElement.GetProperty("type").GetString());
				o = (Object)JsonSerializer.Deserialize(json, type, options);
			}
			o.name = Path.GetFileName(path);
			return loaded[path] = o;
		}
	}
}
