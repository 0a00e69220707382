// Stand-in for the Unity engine: UnityEngine.Resources. Load gives a blank placeholder of the asked type (a prefab
// GameObject, kept outside the scene, when no type is asked), the same one for the same path; LoadAll gives the
// clips of a model from its data file (AnimationClip).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Resources
	{
		static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			return Load(path, typeof(GameObject));
		}

		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.FullName + ":" + path;
			Object asset;
			if (s_Loaded.TryGetValue(key, out asset) && asset != null)
				return asset;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (systemTypeInstance == typeof(GameObject) || systemTypeInstance == typeof(Object))
				asset = EngineHost.BuildPrefab(path, systemTypeInstance, name);
			else if (typeof(Component).IsAssignableFrom(systemTypeInstance))
			{
				GameObject prefab = EngineHost.BuildPrefab(path, systemTypeInstance, name);
				asset = prefab.GetComponent(systemTypeInstance) ?? prefab.AddComponent(systemTypeInstance);
			}
			else
			{
				asset = Object.CreateBlank(systemTypeInstance);
				asset.name = name;
			}
			s_Loaded[key] = asset;
			return asset;
		}

		// the assets in a folder or file: the clips of a model, from its data file (AnimationClip); no other asset is
		// shipped here
		public static T[] LoadAll<T>(string path) where T : Object
		{
			if (typeof(T) == typeof(AnimationClip))
				return (T[])(object)AnimationClip.LoadModel(path);
			return new T[0];
		}

		public static void UnloadAsset(Object assetToUnload)
		{
		}
	}

	public class ScriptableObject : Object
	{
	}

	public interface ISerializationCallbackReceiver
	{
		void OnBeforeSerialize();

		void OnAfterDeserialize();
	}

	// a downloaded bundle: no engine can read its data here, so it holds no asset
	public class AssetBundle : Object
	{
		public bool Contains(string name)
		{
			return false;
		}

		public Object LoadAsset(string name)
		{
			return null;
		}

		public T LoadAsset<T>(string name) where T : Object
		{
			return null;
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
		}
	}

	// the download cache: what WWW.LoadFromCacheOrDownload fetched in this run
	public sealed class Caching
	{
		static readonly HashSet<string> s_Cached = new HashSet<string>();

		public static long maximumAvailableDiskSpace { get; set; } = 4L * 1024 * 1024 * 1024;

		static long spaceOccupied;

		public static long spaceFree
		{
			get { return maximumAvailableDiskSpace - spaceOccupied; }
		}

		public static bool IsVersionCached(string url, int version)
		{
			lock (s_Cached)
				return s_Cached.Contains(version + ":" + url);
		}

		internal static void MarkCached(string url, int version, long size)
		{
			lock (s_Cached)
			{
				if (s_Cached.Add(version + ":" + url))
					spaceOccupied += size;
			}
		}
	}
}
