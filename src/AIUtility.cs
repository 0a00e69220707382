using System;
using UnityEngine;

/// <summary>
/// AI 공용 기능.
/// </summary>
public static class AIUtility
{
	/// <summary>
	/// An AI error is logged and the battle is paused, so the failing state can be looked at.
	/// </summary>
	public static void LogErrorAndPause(Exception ex)
	{
		DBG.LogError(ex.ToString());
		Debug.Break();
	}
}
