using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Downloads the league packs and keeps each AssetBundle under its url and version, so that a pack is
/// downloaded once while it is held.
/// </summary>
public static class AssetBundleManager
{
	static Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();
	static WWW download;
	
	static string Key(string url, int version)
	{
		return url + "#" + version;
	}
	
	/// <summary>
	/// The label tells the caller the result: "Select your truck to play" on success, else the
	/// download's error.
	/// </summary>
	public static IEnumerator downloadAssetBundle(string url, int version, UILabel label)
	{
		string key = Key(url, version);
		if (!bundles.ContainsKey(key))
		{
			WWW www = WWW.LoadFromCacheOrDownload(url, version);
			download = www;
			yield return www;
			if (www.error != null)
			{
				if (label != null)
					label.text = www.error;
				yield break;
			}
			bundles.Add(key, www.assetBundle);
		}
		if (label != null)
			label.text = "Select your truck to play";
	}
	
	public static AssetBundle getAssetBundle(string url, int version)
	{
		AssetBundle bundle;
		bundles.TryGetValue(Key(url, version), out bundle);
		return bundle;
	}
	
	public static void Unload(string url, int version, bool allObjects)
	{
		AssetBundle bundle = getAssetBundle(url, version);
		if (bundle != null)
		{
			bundle.Unload(allObjects);
			bundles.Remove(Key(url, version));
		}
	}
	
	public static float GetDownloadPercent()
	{
		if (download == null)
			return 0.0f;
		return download.progress;
	}
}
