using UnityEngine;

/// <summary>
/// The game's saved values (options, last chosen slots, banner times) over PlayerPrefs.
/// </summary>
public class PlayerPrefsMgr
{
	public static void SaveValue(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}

	public static void SaveValue(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}

	public static bool HasKey(string key)
	{
		return PlayerPrefs.HasKey(key);
	}

	public static int LoadValueInt(string key, int defaultValue = 0)
	{
		return PlayerPrefs.GetInt(key, defaultValue);
	}

	public static string LoadValueString(string key, string defaultValue = "")
	{
		return PlayerPrefs.GetString(key, defaultValue);
	}

	public static void DeleteKey(string key)
	{
		PlayerPrefs.DeleteKey(key);
	}

	/// <summary>
	/// bSave writes the emptied store at once, as after deleting the account right before a restart.
	/// </summary>
	public static void DeleteAll(bool bSave = false)
	{
		PlayerPrefs.DeleteAll();
		if (bSave)
			PlayerPrefs.Save();
	}
}
