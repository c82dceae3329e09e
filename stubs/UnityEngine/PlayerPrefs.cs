// Stand-in for the game engine (UnityEngine): saved settings, a JSON file at
// Application.persistentDataPath + "/playerprefs.json", read on first use and written by Save().
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		sealed class Data
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Data data;

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); }
		}

		static Data Prefs
		{
			get {
				if (data == null) {
					data = new Data();
					if (File.Exists(FilePath)) {
						try {
							data = JsonSerializer.Deserialize<Data>(File.ReadAllText(FilePath)) ?? new Data();
						} catch (JsonException e) {
							Debug.LogWarning("PlayerPrefs: unreadable file " + FilePath + ": " + e.Message);
						}
					}
				}
				return data;
			}
		}

		// Forgets what was read, so the next use reads the file again (a relaunch).
		internal static void DropCache()
		{
			data = null;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return Prefs.ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			DeleteKey(key);
			Prefs.ints[key] = value;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			string value;
			return Prefs.strings.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			DeleteKey(key);
			Prefs.strings[key] = value;
		}

		public static bool HasKey(string key)
		{
			return Prefs.ints.ContainsKey(key) || Prefs.strings.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			Prefs.ints.Remove(key);
			Prefs.strings.Remove(key);
		}

		/// <summary>
		/// Nothing reaches the file except through Save here; Unity also writes PlayerPrefs to its
		/// own platform storage when the application quits.
		/// </summary>
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs, new JsonSerializerOptions { WriteIndented = true }));
		}
	}
}
