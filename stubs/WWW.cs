// Replacement for the league packs' asset server, which can't be had here, in Unity's WWW class: a
// download reads the file that the URL's last path segment names from the pack folder, UNITY_PACK_FOLDER,
// by default the build's copy of stubs/bundles/. No URL's host is reached. A missing file ends the
// download with an error, as a failed download does.
using System;
using System.IO;

namespace UnityEngine
{
	public class WWW
	{
		public bool isDone { get; private set; }
		public float progress { get; private set; }
		public string error { get; private set; }
		public AssetBundle assetBundle { get; private set; }

		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			string name = url.Substring(url.LastIndexOf('/') + 1);
			string file = Path.Combine(Engine.Setting("UNITY_PACK_FOLDER", Path.Combine(AppContext.BaseDirectory, "bundles")), name);
			Debug.Log("WWW.LoadFromCacheOrDownload: " + url + " (version " + version + ") from " + file);
			WWW www = new WWW();
			try
			{
				File.ReadAllBytes(file);
				www.assetBundle = new AssetBundle { name = name };
				www.progress = 1.0f;
			}
			catch (IOException e)
			{
				www.error = e.Message;
			}
			www.isDone = true;
			return www;
		}
	}
}
