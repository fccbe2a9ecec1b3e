// Stands in for the IronSource ads SDK (not in the tree): IronSourceEvents, the component that receives the SDK's
// messages and raises them as static events. The stand-in's agent posts its answers here; each frame's Update raises
// the next one, so they arrive over the following frames as the SDK's messages would.
using System;
using System.Collections.Generic;
using UnityEngine;

public class IronSourceEvents : MonoBehaviour
{
	static readonly Queue<Action> messages = new Queue<Action>();
	static IronSourceEvents instance;

	/// <summary>Messages while no component is there to receive them are lost.</summary>
	internal static void Post(params Action[] actions)
	{
		if (instance == null)
			return;
		foreach (var action in actions)
			messages.Enqueue(action);
	}

	void Awake()
	{
		instance = this;
	}

	void Update()
	{
		// Only one queued message runs per frame: a rewarded video watched to its end posts five
		// (opened, started, ended, rewarded, closed), so they reach their handlers over five
		// frames, where the SDK raises each event as its message arrives.
		if (messages.Count > 0)
			messages.Dequeue()();
	}

	/// <summary>Messages to a component that is gone are lost.</summary>
	void OnDestroy()
	{
		messages.Clear();
	}

	public static event Action onRewardedVideoAdOpenedEvent;
	public static event Action onRewardedVideoAdClosedEvent;
	public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;
	public static event Action onRewardedVideoAdStartedEvent;
	public static event Action onRewardedVideoAdEndedEvent;
	public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
	public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent;

	public static event Action onInterstitialAdReadyEvent;
	public static event Action<IronSourceError> onInterstitialAdLoadFailedEvent;
	public static event Action onInterstitialAdShowSucceededEvent;
	public static event Action<IronSourceError> onInterstitialAdShowFailedEvent;
	public static event Action onInterstitialAdClickedEvent;
	public static event Action onInterstitialAdOpenedEvent;
	public static event Action onInterstitialAdClosedEvent;

	public static event Action onOfferwallClosedEvent;
	public static event Action onOfferwallOpenedEvent;
	public static event Action<IronSourceError> onOfferwallShowFailedEvent;
	public static event Action<Dictionary<string, object>> onOfferwallAdCreditedEvent;
	public static event Action<IronSourceError> onGetOfferwallCreditsFailedEvent;
	public static event Action<bool> onOfferwallAvailableEvent;

	internal static void RaiseRewardedVideoOpened() { onRewardedVideoAdOpenedEvent?.Invoke(); }
	internal static void RaiseRewardedVideoClosed() { onRewardedVideoAdClosedEvent?.Invoke(); }
	internal static void RaiseRewardedVideoAvailabilityChanged(bool available) { onRewardedVideoAvailabilityChangedEvent?.Invoke(available); }
	internal static void RaiseRewardedVideoStarted() { onRewardedVideoAdStartedEvent?.Invoke(); }
	internal static void RaiseRewardedVideoEnded() { onRewardedVideoAdEndedEvent?.Invoke(); }
	internal static void RaiseRewardedVideoRewarded(IronSourcePlacement placement) { onRewardedVideoAdRewardedEvent?.Invoke(placement); }
	internal static void RaiseRewardedVideoShowFailed(IronSourceError error) { onRewardedVideoAdShowFailedEvent?.Invoke(error); }

	internal static void RaiseInterstitialReady() { onInterstitialAdReadyEvent?.Invoke(); }
	internal static void RaiseInterstitialLoadFailed(IronSourceError error) { onInterstitialAdLoadFailedEvent?.Invoke(error); }
	internal static void RaiseInterstitialShowSucceeded() { onInterstitialAdShowSucceededEvent?.Invoke(); }
	internal static void RaiseInterstitialShowFailed(IronSourceError error) { onInterstitialAdShowFailedEvent?.Invoke(error); }
	internal static void RaiseInterstitialOpened() { onInterstitialAdOpenedEvent?.Invoke(); }
	internal static void RaiseInterstitialClosed() { onInterstitialAdClosedEvent?.Invoke(); }

	internal static void RaiseOfferwallClosed() { onOfferwallClosedEvent?.Invoke(); }
	internal static void RaiseOfferwallOpened() { onOfferwallOpenedEvent?.Invoke(); }
	internal static void RaiseOfferwallShowFailed(IronSourceError error) { onOfferwallShowFailedEvent?.Invoke(error); }
	internal static void RaiseOfferwallAdCredited(Dictionary<string, object> credits) { onOfferwallAdCreditedEvent?.Invoke(credits); }
	internal static void RaiseOfferwallAvailable(bool available) { onOfferwallAvailableEvent?.Invoke(available); }
}
