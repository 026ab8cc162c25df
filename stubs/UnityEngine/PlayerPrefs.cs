// Stand-in for UnityEngine's PlayerPrefs (kept as JSON in Application.persistentDataPath/playerprefs.json).
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Each Set, DeleteKey and DeleteAll rewrites the whole file at once, whereas Unity keeps
	/// changes in memory until Save or the application quits; a file that is not valid JSON starts
	/// as empty data.
	/// </summary>
	public static class PlayerPrefs
	{
		class Data
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}
		static Data mData;
		static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

		static Data D
		{
			get
			{
				if (mData == null)
				{
					try { mData = File.Exists(FilePath) ? JsonSerializer.Deserialize<Data>(File.ReadAllText(FilePath)) : null; }
					catch (JsonException) { mData = null; }
					mData = mData ?? new Data();
				}
				return mData;
			}
		}
		/// <summary>Forgets the cached values so the next call reads the file again.</summary>
		internal static void Reload() { mData = null; }

		public static int GetInt(string key, int defaultValue = 0) => D.ints.TryGetValue(key, out int v) ? v : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => D.floats.TryGetValue(key, out float v) ? v : defaultValue;
		public static string GetString(string key, string defaultValue = "") => D.strings.TryGetValue(key, out string v) ? v : defaultValue;
		public static bool HasKey(string key) => D.ints.ContainsKey(key) || D.floats.ContainsKey(key) || D.strings.ContainsKey(key);
		public static void SetInt(string key, int value) { Remove(key); D.ints[key] = value; Save(); }
		public static void SetFloat(string key, float value) { Remove(key); D.floats[key] = value; Save(); }
		public static void SetString(string key, string value) { Remove(key); D.strings[key] = value; Save(); }
		public static void DeleteKey(string key) { Remove(key); Save(); }
		public static void DeleteAll() { mData = new Data(); Save(); }
		static void Remove(string key) { D.ints.Remove(key); D.floats.Remove(key); D.strings.Remove(key); }

		public static void Save()
		{
			File.WriteAllText(FilePath, JsonSerializer.Serialize(D));
		}
	}
}
