// Stand-in for the AdMob Android plug-in, an ad service that is not rebuilt: each call is logged. There
// is no ad server here, so no interstitial is ever ready. A test raises the interstitial events that the
// scripts act on through the Report methods.
using System;
using UnityEngine;

public enum AdMobAndroidAd { smartBanner }

public enum AdMobAdPlacement { BOTTOM_CENTER }

public static class AdMobAndroid
{
	public static void init(string publisherId) { Debug.Log("AdMobAndroid.init: " + publisherId); }
	public static void requestInterstital(string unitId) { Debug.Log("AdMobAndroid.requestInterstital: " + unitId); }
	public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement) { Debug.Log("AdMobAndroid.createBanner: " + type + " " + placement); }
	public static void destroyBanner() { Debug.Log("AdMobAndroid.destroyBanner"); }
	public static void displayInterstital() { Debug.Log("AdMobAndroid.displayInterstital"); }

	public static bool isInterstitalReady()
	{
		Debug.Log("AdMobAndroid.isInterstitalReady: False");
		return false;
	}
}

public static class AdMobAndroidManager
{
	public static event Action dismissingScreenEvent;
	public static event Action<string> failedToReceiveAdEvent;
	public static event Action leavingApplicationEvent;
	public static event Action presentingScreenEvent;
	public static event Action receivedAdEvent;
	public static event Action interstitialDismissingScreenEvent;
	public static event Action<string> interstitialFailedToReceiveAdEvent;
	public static event Action interstitialLeavingApplicationEvent;
	public static event Action interstitialPresentingScreenEvent;
	public static event Action interstitialReceivedAdEvent;

	public static void ReportInterstitialDismissed() { interstitialDismissingScreenEvent?.Invoke(); }
	public static void ReportInterstitialFailed(string error) { interstitialFailedToReceiveAdEvent?.Invoke(error); }
}
