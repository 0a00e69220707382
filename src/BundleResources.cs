using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Loads the game's prefabs and data by path: from the asset bundles the patch brought down, else
/// from the built-in resources.
/// The patch lives under the version file's patch path: patchlist.txt there names one bundle a
/// line as "name version size" (size in bytes), and each bundle is fetched through the engine's
/// cache from the same path. Inside a bundle an asset is named by its resources path.
/// </summary>
public class BundleResources
{
	public enum PatchProgressCode
	{
		Ready,
		CheckList,
		Download,
		Done,
	}

	// 화면에는 300을 더한 코드로 표시
	public enum PatchErrorCode
	{
		None,
		WifiConnectionFaild,
		ListDownloadFaild,
		ListParseFaild,
		NotEnoughSpace,
		BundleDownloadFaild,
		BundleLoadFaild,
	}

	/// <summary>
	/// Read by PatchManager each frame; ProgressCode reaches Done at the end, also when Aborted.
	/// </summary>
	public class PatchProgress
	{
		public PatchProgressCode ProgressCode = PatchProgressCode.Ready;
		public bool isDownloading = false;
		public float PerFileProgress = 0.0f;
		public string ProgressCounter = string.Empty;

		public bool Aborted = false;
		public PatchErrorCode ErrorCode = PatchErrorCode.None;
		public string ErrorString = string.Empty;

		public void Abort(PatchErrorCode code, string error)
		{
			Aborted = true;
			ErrorCode = code;
			ErrorString = error;
			isDownloading = false;
			ProgressCode = PatchProgressCode.Done;
		}
	}

	const string PatchListName = "patchlist.txt";

	public static bool PatchEnabled = true;

	static List<AssetBundle> s_Bundles = new List<AssetBundle>();

	public static PatchProgress InitializePatch(string patchPath, bool forceWifi)
	{
		PatchProgress progress = new PatchProgress();
		StaticCoroutine.StartStaticCoroutine(CoPatch(patchPath, forceWifi, progress));
		return progress;
	}

	static IEnumerator CoPatch(string patchPath, bool forceWifi, PatchProgress progress)
	{
		// 다시 받기 전에 받아둔 번들을 내려놓는다
		for (int i = 0; i < s_Bundles.Count; i++)
		{
			s_Bundles[i].Unload(false);
		}
		s_Bundles.Clear();

		if (!PatchEnabled)
		{
			progress.ProgressCode = PatchProgressCode.Done;
			yield break;
		}

		// 와이파이가 아니면 사용자가 허락할때까지 받지 않는다
		if (forceWifi && Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
		{
			progress.Abort(PatchErrorCode.WifiConnectionFaild, string.Empty);
			yield break;
		}

		progress.ProgressCode = PatchProgressCode.CheckList;
		string basePath = patchPath.TrimEnd('/') + "/";

		WWW listWWW = new WWW(basePath + PatchListName);
		yield return listWWW;

		if (!string.IsNullOrEmpty(listWWW.error))
		{
			progress.Abort(PatchErrorCode.ListDownloadFaild, listWWW.error);
			yield break;
		}

		List<string> names = new List<string>();
		List<int> versions = new List<int>();
		long needSpace = 0;
		string[] lines = listWWW.text.Split('\n');
		for (int i = 0; i < lines.Length; i++)
		{
			string line = lines[i].Trim();
			if (line.Length == 0)
				continue;

			string[] cols = line.Split(' ');
			int version;
			long size;
			if (cols.Length != 3 || !int.TryParse(cols[1], out version) || !long.TryParse(cols[2], out size))
			{
				progress.Abort(PatchErrorCode.ListParseFaild, line);
				yield break;
			}

			names.Add(cols[0]);
			versions.Add(version);
			if (!Caching.IsVersionCached(basePath + cols[0], version))
				needSpace += size;
		}

		if (needSpace > Caching.spaceFree)
		{
			progress.Abort(PatchErrorCode.NotEnoughSpace, needSpace.ToString());
			yield break;
		}

		progress.ProgressCode = PatchProgressCode.Download;
		for (int i = 0; i < names.Count; i++)
		{
			string url = basePath + names[i];
			progress.ProgressCounter = string.Format("{0}/{1}", i + 1, names.Count);
			progress.isDownloading = !Caching.IsVersionCached(url, versions[i]);
			progress.PerFileProgress = 0.0f;

			WWW www = WWW.LoadFromCacheOrDownload(url, versions[i]);
			while (!www.isDone)
			{
				progress.PerFileProgress = www.progress;
				yield return null;
			}

			if (!string.IsNullOrEmpty(www.error))
			{
				progress.Abort(PatchErrorCode.BundleDownloadFaild, www.error);
				yield break;
			}

			AssetBundle bundle = www.assetBundle;
			if (bundle == null)
			{
				progress.Abort(PatchErrorCode.BundleLoadFaild, names[i]);
				yield break;
			}

			progress.PerFileProgress = 1.0f;
			s_Bundles.Add(bundle);
		}

		progress.ProgressCode = PatchProgressCode.Done;
	}

	public static Object Load(string path)
	{
		for (int i = 0; i < s_Bundles.Count; i++)
		{
			if (s_Bundles[i].Contains(path))
				return s_Bundles[i].LoadAsset(path);
		}
		return Resources.Load(path);
	}

	public static T Load<T>(string path) where T : Object
	{
		for (int i = 0; i < s_Bundles.Count; i++)
		{
			if (s_Bundles[i].Contains(path))
				return s_Bundles[i].LoadAsset<T>(path);
		}
		return Resources.Load<T>(path);
	}
}
