/*
 * Provides a seconds clock from DateTime.UtcNow that starts at zero on its first read and is
 * independent of Time.timeScale.
 */
using UnityEngine;
using System;

public class TimeManager
{

	private static DateTime? _startUTC;

	public static float realtimeSinceStartup
	{
		get
		{
			if (_startUTC == null)
			{
				// fist read
				_startUTC = DateTime.UtcNow;
			}
			return (float)(DateTime.UtcNow - _startUTC.Value).TotalSeconds;
		}
	}
}
