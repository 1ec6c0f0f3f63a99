// Stand-in for the Tapjoy plug-in, an offer-wall service that is not rebuilt: each call is logged. There
// is no Tapjoy server here, so connecting, GetTapPoints and the offer wall answer with their failed
// events. A test raises the points answer and the opened view through the Report methods.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum TapjoyViewType { OFFERWALL }

public static class TapjoyPlugin
{
	public static event Action connectCallSucceeded;
	public static event Action connectCallFailed;
	public static event Action<int> getTapPointsSucceeded;
	public static event Action getTapPointsFailed;
	public static event Action<int> spendTapPointsSucceeded;
	public static event Action spendTapPointsFailed;
	public static event Action awardTapPointsSucceeded;
	public static event Action awardTapPointsFailed;
	public static event Action<int> tapPointsEarned;
	public static event Action getFullScreenAdSucceeded;
	public static event Action getFullScreenAdFailed;
	public static event Action getDisplayAdSucceeded;
	public static event Action getDisplayAdFailed;
	public static event Action videoAdStarted;
	public static event Action videoAdFailed;
	public static event Action videoAdCompleted;
	public static event Action<TapjoyViewType> viewOpened;
	public static event Action<TapjoyViewType> viewClosed;
	public static event Action showOffersFailed;

	public static void EnableLogging(bool enable) { Debug.Log("TapjoyPlugin.EnableLogging: " + enable); }

	public static void RequestTapjoyConnect(string appId, string secretKey)
	{
		RequestTapjoyConnect(appId, secretKey, new Dictionary<string, string>());
	}

	public static void RequestTapjoyConnect(string appId, string secretKey, Dictionary<string, string> flags)
	{
		Debug.Log("TapjoyPlugin.RequestTapjoyConnect: " + appId);
		connectCallFailed?.Invoke();
	}

	public static void GetTapPoints()
	{
		Debug.Log("TapjoyPlugin.GetTapPoints");
		getTapPointsFailed?.Invoke();
	}

	/// <summary>
	/// Spending and awarding only log: no spendTapPoints or awardTapPoints event follows, whereas
	/// the plug-in answers each call with its succeeded or failed event.
	/// </summary>
	public static void SpendTapPoints(int points) { Debug.Log("TapjoyPlugin.SpendTapPoints: " + points); }
	public static void AwardTapPoints(int points) { Debug.Log("TapjoyPlugin.AwardTapPoints: " + points); }
	/// <summary>
	/// Neither ad call raises its succeeded or failed event here.
	/// </summary>
	public static void GetDisplayAd() { Debug.Log("TapjoyPlugin.GetDisplayAd"); }
	public static void ShowFullScreenAd() { Debug.Log("TapjoyPlugin.ShowFullScreenAd"); }

	public static void ShowOffersWithCurrencyID(string currencyId, bool enableCurrencySelector)
	{
		Debug.Log("TapjoyPlugin.ShowOffersWithCurrencyID: " + currencyId);
		showOffersFailed?.Invoke();
	}

	public static void ReportTapPoints(int points) { getTapPointsSucceeded?.Invoke(points); }
	public static void ReportViewOpened() { viewOpened?.Invoke(TapjoyViewType.OFFERWALL); }
}
