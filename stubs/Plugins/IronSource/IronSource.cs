// Stands in for the IronSource ads SDK (not in the tree): IronSource.Agent, the calls the game makes. No ad network is
// here: which ads are available is a setting of this stand-in, and showing an ad raises the SDK's events on the next
// frames through IronSourceEvents, as the SDK's messages would arrive.
using System;
using System.Collections.Generic;
using UnityEngine;

public class IronSource
{
	#region Stand-in settings

	/// <summary>Whether a rewarded video is loaded; setting it after init raises the availability event.</summary>
	public static bool RewardedVideoAvailable
	{
		get { return rewardedVideoAvailable; }
		set
		{
			rewardedVideoAvailable = value;
			if (Agent.units.Contains(IronSourceAdUnits.REWARDED_VIDEO))
				IronSourceEvents.Post(() => IronSourceEvents.RaiseRewardedVideoAvailabilityChanged(value));
		}
	}

	/// <summary>Whether loading an interstitial succeeds; IRONSOURCE_INTERSTITIAL=1 at the start.</summary>
	public static bool InterstitialAvailable = Environment.GetEnvironmentVariable("IRONSOURCE_INTERSTITIAL") == "1";

	/// <summary>Whether the offerwall is available; IRONSOURCE_OFFERWALL=1 at the start.</summary>
	public static bool OfferwallAvailable = Environment.GetEnvironmentVariable("IRONSOURCE_OFFERWALL") == "1";

	/// <summary>Whether the player watches a rewarded video to its end; false (IRONSOURCE_WATCH_TO_END=0): they close it early.</summary>
	public static bool WatchesVideoToEnd = Environment.GetEnvironmentVariable("IRONSOURCE_WATCH_TO_END") != "0";

	/// <summary>Whether a rewarded video is loaded; IRONSOURCE_REWARDED_VIDEO=1 at the start.</summary>
	static bool rewardedVideoAvailable = Environment.GetEnvironmentVariable("IRONSOURCE_REWARDED_VIDEO") == "1";

	#endregion

	public static readonly IronSource Agent = new IronSource();

	readonly List<string> units = new List<string>();
	bool interstitialReady;

	public void init(string appKey, params string[] adUnits)
	{
		units.Clear();
		foreach (var unit in adUnits)
			if (unit != null)
				units.Add(unit);
		Debug.Log("IronSource stand-in: init with " + string.Join(", ", units));
		bool available = rewardedVideoAvailable;
		if (units.Contains(IronSourceAdUnits.REWARDED_VIDEO))
			IronSourceEvents.Post(() => IronSourceEvents.RaiseRewardedVideoAvailabilityChanged(available));
		if (units.Contains(IronSourceAdUnits.OFFERWALL))
			IronSourceEvents.Post(() => IronSourceEvents.RaiseOfferwallAvailable(OfferwallAvailable));
	}

	public void onApplicationPause(bool isPaused) { }

	public void validateIntegration() { Debug.Log("IronSource stand-in: integration of " + string.Join(", ", units)); }

	public bool isRewardedVideoAvailable() { return units.Contains(IronSourceAdUnits.REWARDED_VIDEO) && rewardedVideoAvailable; }

	public bool isInterstitialReady() { return interstitialReady; }

	public bool isOfferwallAvailable() { return units.Contains(IronSourceAdUnits.OFFERWALL) && OfferwallAvailable; }

	public void showRewardedVideo() { showRewardedVideo("DefaultRewardedVideo"); }

	public void showRewardedVideo(string placementName)
	{
		if (!isRewardedVideoAvailable())
		{
			IronSourceEvents.Post(() => IronSourceEvents.RaiseRewardedVideoShowFailed(new IronSourceError(509, "No ads to show")));
			return;
		}
		bool watched = WatchesVideoToEnd;
		IronSourceEvents.Post(IronSourceEvents.RaiseRewardedVideoOpened, IronSourceEvents.RaiseRewardedVideoStarted);
		if (watched)
			IronSourceEvents.Post(IronSourceEvents.RaiseRewardedVideoEnded,
				() => IronSourceEvents.RaiseRewardedVideoRewarded(new IronSourcePlacement(placementName, "Reward", 1)));
		IronSourceEvents.Post(IronSourceEvents.RaiseRewardedVideoClosed);
	}

	public void loadInterstitial()
	{
		if (units.Contains(IronSourceAdUnits.INTERSTITIAL) && InterstitialAvailable)
			IronSourceEvents.Post(() => interstitialReady = true, IronSourceEvents.RaiseInterstitialReady);
		else
			IronSourceEvents.Post(() => IronSourceEvents.RaiseInterstitialLoadFailed(new IronSourceError(509, "No ads to show")));
	}

	public void showInterstitial() { showInterstitial("DefaultInterstitial"); }

	public void showInterstitial(string placementName)
	{
		if (!interstitialReady)
		{
			IronSourceEvents.Post(() => IronSourceEvents.RaiseInterstitialShowFailed(new IronSourceError(509, "No ads to show")));
			return;
		}
		interstitialReady = false;
		IronSourceEvents.Post(IronSourceEvents.RaiseInterstitialOpened, IronSourceEvents.RaiseInterstitialShowSucceeded,
			IronSourceEvents.RaiseInterstitialClosed);
	}

	public void showOfferwall()
	{
		if (!isOfferwallAvailable())
			IronSourceEvents.Post(() => IronSourceEvents.RaiseOfferwallShowFailed(new IronSourceError(509, "No ads to show")));
		else
			IronSourceEvents.Post(IronSourceEvents.RaiseOfferwallOpened, IronSourceEvents.RaiseOfferwallClosed);
	}

	/// <summary>No offer is completed here, so the credits asked for are none.</summary>
	public void getOfferwallCredits()
	{
		var credits = new Dictionary<string, object> { { "credits", "0" }, { "totalCredits", "0" }, { "totalCreditsFlag", "false" } };
		IronSourceEvents.Post(() => IronSourceEvents.RaiseOfferwallAdCredited(credits));
	}
}
