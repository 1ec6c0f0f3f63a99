// Stand-in for the Chartboost plug-in, an ad service that is not rebuilt: each call is logged, and
// nothing is shown.
using System;
using UnityEngine;

namespace Chartboost
{
	public static class CBBinding
	{
		public static void init() { Debug.Log("CBBinding.init"); }
		public static void showInterstitial(string location) { Debug.Log("CBBinding.showInterstitial: " + location); }
		public static void cacheInterstitial(string location) { Debug.Log("CBBinding.cacheInterstitial: " + location); }
	}

	/// <summary>
	/// Nothing here raises these events, unlike the plug-in, so handlers subscribed to them never
	/// run.
	/// </summary>
	public static class CBManager
	{
		public static event Action<string> didFailToLoadInterstitialEvent;
		public static event Action<string> didDismissInterstitialEvent;
		public static event Action<string> didCloseInterstitialEvent;
		public static event Action<string> didClickInterstitialEvent;
		public static event Action<string> didCacheInterstitialEvent;
		public static event Action<string> didShowInterstitialEvent;
		public static event Action didFailToLoadMoreAppsEvent;
		public static event Action didDismissMoreAppsEvent;
		public static event Action didCloseMoreAppsEvent;
		public static event Action didClickMoreAppsEvent;
		public static event Action didCacheMoreAppsEvent;
		public static event Action didShowMoreAppsEvent;
	}
}
