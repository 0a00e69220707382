using UnityEngine;

/// <summary>
/// Inspector slot that keeps a prefab by its Resources path and loads it on demand.
/// </summary>
[System.Serializable]
public class PathGameObject
{
	public string path = string.Empty;

	public GameObject GetValue()
	{
		if (string.IsNullOrEmpty(path))
			return null;
		return Resources.Load(path) as GameObject;
	}
}
