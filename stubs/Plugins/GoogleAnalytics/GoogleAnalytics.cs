// Stands in for the Google Analytics plugin (not in the tree): GoogleAnalytics.LogEvent. No analytics service is here;
// each event is written to the log.
using UnityEngine;

public static class GoogleAnalytics
{
	public static void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		Debug.Log("Analytics event: " + eventCategory + " | " + eventAction + " | " + eventLabel + " | " + value);
	}
}
