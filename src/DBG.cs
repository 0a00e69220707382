using UnityEngine;

/// <summary>
/// The game's log calls. bDebugEnable is switched off by PatchManager for release build types;
/// then Log and LogWarning print nothing, while LogError always reaches the console.
/// </summary>
public class DBG
{
	public static bool bDebugEnable = true;

	public static void Log(object message)
	{
		if (bDebugEnable)
			Debug.Log(message);
	}

	public static void LogWarning(object message)
	{
		if (bDebugEnable)
			Debug.LogWarning(message);
	}

	public static void LogError(object message)
	{
		Debug.LogError(message);
	}
}
