// Stand-in of the Unity engine: PlayerPrefs, loaded at first use from the file named by PLAYERPREFS and written there by Save.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints = new Dictionary<string, int>();
			public Dictionary<string, float> floats = new Dictionary<string, float>();
			public Dictionary<string, string> strings = new Dictionary<string, string>();
		}

		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };
		static Store store;

		static string FileName { get { return Environment.GetEnvironmentVariable("PLAYERPREFS"); } }

		static Store S
		{
			get
			{
				if (store == null)
				{
					var f = FileName;
					store = !string.IsNullOrEmpty(f) && File.Exists(f) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(f), options) : null;
					store = store ?? new Store();
				}
				return store;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			int v;
			return S.ints.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0)
		{
			float v;
			return S.floats.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			string v;
			return S.strings.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			DeleteKey(key);
			S.ints[key] = value;
		}

		public static void SetFloat(string key, float value)
		{
			DeleteKey(key);
			S.floats[key] = value;
		}

		public static void SetString(string key, string value)
		{
			DeleteKey(key);
			S.strings[key] = value;
		}

		public static bool HasKey(string key)
		{
			return S.ints.ContainsKey(key) || S.floats.ContainsKey(key) || S.strings.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			S.ints.Remove(key);
			S.floats.Remove(key);
			S.strings.Remove(key);
		}

		public static void DeleteAll()
		{
			store = new Store();
		}

		public static void Save()
		{
			var f = FileName;
			// Without PLAYERPREFS set, Save writes nothing in this stub and the values live only
			// in memory, unlike Unity, which always writes them to its own storage.
			if (string.IsNullOrEmpty(f))
				return;
			var dir = Path.GetDirectoryName(Path.GetFullPath(f));
			Directory.CreateDirectory(dir);
			File.WriteAllText(f, JsonSerializer.Serialize(S, options));
		}

		internal static void Clear()
		{
			store = null;
		}
	}
}
