// Stand-in for the Unity engine: small engine enums (HideFlags, SendMessageOptions).
using System;

namespace UnityEngine
{
	[Flags]
	public enum HideFlags
	{
		None = 0,
		HideInHierarchy = 1
	}

	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}
}
