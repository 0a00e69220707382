// Stand-in for the Unity engine: UnityEngine.PlayerPrefs, kept in memory for the run.
using System.Collections.Generic;

namespace UnityEngine
{
	public class PlayerPrefs
	{
		static readonly Dictionary<string, object> s_Prefs = new Dictionary<string, object>();

		public static bool HasKey(string key)
		{
			lock (s_Prefs)
				return s_Prefs.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			lock (s_Prefs)
				s_Prefs.Remove(key);
		}

		public static void DeleteAll()
		{
			lock (s_Prefs)
				s_Prefs.Clear();
		}

		/// <summary>
		/// Empty here, so nothing is written, while Unity's Save writes the changed preferences to
		/// the platform's persistent storage.
		/// </summary>
		public static void Save()
		{
		}

		public static void SetInt(string key, int value)
		{
			lock (s_Prefs)
				s_Prefs[key] = value;
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			object value;
			lock (s_Prefs)
			{
				if (s_Prefs.TryGetValue(key, out value) && value is int)
					return (int)value;
			}
			return defaultValue;
		}

		public static void SetString(string key, string value)
		{
			lock (s_Prefs)
				s_Prefs[key] = value;
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			object value;
			lock (s_Prefs)
			{
				if (s_Prefs.TryGetValue(key, out value) && value is string)
					return (string)value;
			}
			return defaultValue;
		}
	}
}
