using UnityEngine;

/// <summary>
/// Inspector slot that keeps a sound by its bundle path and loads it on demand.
/// </summary>
[System.Serializable]
public class PathAudioClip
{
	public string path = string.Empty;

	public AudioClip GetBundleValue()
	{
		if (string.IsNullOrEmpty(path))
			return null;
		return BundleResources.Load(path) as AudioClip;
	}
}
