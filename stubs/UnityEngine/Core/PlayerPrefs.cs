// Stand-in for the Unity engine: PlayerPrefs, kept in PlayerPrefs.json in the host's data folder (StandIn.Host.DataPath).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		// key -> [kind ("i", "f" or "s"), value]
		static Dictionary<string, string[]> s_Values;
		static string s_LoadedFrom;
		static readonly object s_Lock = new object();

		static string FilePath
		{
			get { return Path.Combine(StandIn.Host.DataPath, "PlayerPrefs.json"); }
		}

		static Dictionary<string, string[]> Values
		{
			get
			{
				string path = FilePath;
				if (s_Values == null || s_LoadedFrom != path)
				{
					s_LoadedFrom = path;
					s_Values = File.Exists(path)
						? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(path)) ?? new Dictionary<string, string[]>()
						: new Dictionary<string, string[]>();
				}
				return s_Values;
			}
		}

		static void Set(string key, string kind, string value)
		{
			lock (s_Lock)
			{
				Values[key] = new[] { kind, value };
				// Each change is written to the file at once; Unity keeps changes in memory until
				// Save or application quit.
				Save();
			}
		}

		static string Get(string key, string kind)
		{
			lock (s_Lock)
			{
				string[] v;
				return Values.TryGetValue(key, out v) && v.Length == 2 && v[0] == kind ? v[1] : null;
			}
		}

		public static void SetInt(string key, int value)
		{
			Set(key, "i", value.ToString(CultureInfo.InvariantCulture));
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			string v = Get(key, "i");
			return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
		}

		public static void SetFloat(string key, float value)
		{
			Set(key, "f", value.ToString("R", CultureInfo.InvariantCulture));
		}

		public static float GetFloat(string key)
		{
			return GetFloat(key, 0f);
		}

		public static float GetFloat(string key, float defaultValue)
		{
			string v = Get(key, "f");
			return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
		}

		public static void SetString(string key, string value)
		{
			Set(key, "s", value ?? string.Empty);
		}

		public static string GetString(string key)
		{
			return Get(key, "s") ?? string.Empty;
		}

		public static bool HasKey(string key)
		{
			lock (s_Lock)
				return Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			lock (s_Lock)
			{
				if (Values.Remove(key))
					Save();
			}
		}

		public static void Save()
		{
			lock (s_Lock)
				File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}
	}
}
