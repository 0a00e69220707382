// Stand-in for the Unity engine: UnityEngine.LayerMask, the layer names of the project's settings.
using System;

namespace UnityEngine
{
	public struct LayerMask
	{
		// Unity's built-in layers; the project's own layers follow from 8 in the order first asked for
		static readonly string[] s_Layers = new string[32] { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null,
			null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null,
			null, null, null, null, null, null, null, null };

		public static int NameToLayer(string layerName)
		{
			lock (s_Layers)
			{
				int free = -1;
				for (int i = 0; i < s_Layers.Length; i++)
				{
					if (s_Layers[i] == layerName)
						return i;
					if (free < 0 && i >= 8 && s_Layers[i] == null)
						free = i;
				}
				if (free < 0 || string.IsNullOrEmpty(layerName))
					return -1;
				s_Layers[free] = layerName;
				return free;
			}
		}
	}
}
