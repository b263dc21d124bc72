// Stand-in for the Google Universal Analytics asset: hits are recorded for the host, never sent.
using System.Collections.Generic;

public static class Analytics
{
	public static GoogleUniversalAnalytics gua = new GoogleUniversalAnalytics();
}

public class GoogleUniversalAnalytics
{
	public void sendEventHit(string eventCategory, string eventAction, string eventLabel = null, int eventValue = -1)
	{
		AnalyticsHost.Events.Add((eventCategory, eventAction, eventLabel, eventValue));
	}

	public void sendAppScreenHit(string screenName) { AnalyticsHost.Screens.Add(screenName); }
}

/// <summary>The host side (not the asset's API): the hits sent, in order.</summary>
public static class AnalyticsHost
{
	public static readonly List<(string category, string action, string label, int value)> Events = new List<(string, string, string, int)>();
	public static readonly List<string> Screens = new List<string>();
}
