// Stand-in for Unity's PlayerPrefs: the device's saved settings, one JSON file per device. Its path
// is the PLAYER_PREFS environment variable (default PlayerPrefs.json in the current directory); it
// is read on first use and written on every change.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string path;

		public static int GetInt(string key, int defaultValue = 0)
		{
			Load();
			return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Load();
			values[key] = value;
			Write();
		}

		public static string GetString(string key, string defaultValue = "")
		{
			Load();
			return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Load();
			values[key] = value ?? "";
			Write();
		}

		// For the host: forget what was read, so the next call reads PLAYER_PREFS (and its file) anew.
		public static void Reload()
		{
			values = null;
		}

		static void Load()
		{
			if(values != null)
				return;
			string setting = Environment.GetEnvironmentVariable("PLAYER_PREFS");
			path = Path.GetFullPath(string.IsNullOrEmpty(setting) ? "PlayerPrefs.json" : setting);
			values = new Dictionary<string, object>();
			if(!File.Exists(path))
				return;
			foreach(KeyValuePair<string, JToken> p in JObject.Parse(File.ReadAllText(path)))
			{
				if(p.Value.Type == JTokenType.Integer)
					values[p.Key] = (int)p.Value;
				else if(p.Value.Type == JTokenType.String)
					values[p.Key] = (string)p.Value;
			}
		}

		static void Write()
		{
			JObject o = new JObject();
			foreach(KeyValuePair<string, object> p in values)
				o[p.Key] = JToken.FromObject(p.Value);
			string dir = Path.GetDirectoryName(path);
			if(!string.IsNullOrEmpty(dir))
				Directory.CreateDirectory(dir);
			File.WriteAllText(path, o.ToString());
		}
	}
}
