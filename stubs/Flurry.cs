// Stand-in for the Flurry analytics plug-in, not rebuilt: each session call and event is logged with its
// parameters.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class FlurryAndroid
{
	public static void onStartSession(string apiKey) { Debug.Log("FlurryAndroid.onStartSession: " + apiKey); }
	public static void onEndSession() { Debug.Log("FlurryAndroid.onEndSession"); }
	public static void logEvent(string eventName, bool isTimed) { logEvent(eventName, new Dictionary<string, string>(), isTimed); }
	public static void logEvent(string eventName, Dictionary<string, string> parameters) { logEvent(eventName, parameters, false); }

	public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
	{
		Debug.Log("FlurryAndroid.logEvent: " + eventName + string.Concat(parameters.Select(p => " " + p.Key + "=" + p.Value)));
	}
}
