/*
 * Tests DetectNetworkReachability on a reset frame loop while setting
 * Application.internetReachability by hand. The constructor and Dispose both set it to
 * NotReachable, so each test starts offline. The ping tests step the loop with 5 ms sleeps, up to
 * 500 times, until the callbacks have fired. The sleeps give the ping real time to answer between
 * frames.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DetectNetworkReachabilityTests : IDisposable
{
	public DetectNetworkReachabilityTests()
	{
		FrameLoop.Reset();
		Application.internetReachability = NetworkReachability.NotReachable;
	}

	/// <summary>Offline again, as the start is, so no later test's game connects to the store.</summary>
	public void Dispose()
	{
		Application.internetReachability = NetworkReachability.NotReachable;
	}

	[Fact]
	public void SendsAnEventWhenReachabilityChanges()
	{
		var seen = new List<NetworkReachability>();
		EventSystem.EventDelegate<NetworkReachabilityEvent> handler = e => seen.Add(e.Reachability);
		Singleton<EventSystem>.Instance.AddListener(handler);
		new GameObject("Network").AddComponent<DetectNetworkReachability>();
		// Only the change from NotReachable to the local network sends an event, and the frames
		// before and after it send none.
		FrameLoop.RunFrames(2);
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		FrameLoop.RunFrames(3);
		Singleton<EventSystem>.Instance.RemoveListener(handler);
		Assert.Equal(new[] { NetworkReachability.ReachableViaLocalAreaNetwork }, seen);
	}

	[Fact]
	public void PingsOnlyOverAllowedNetworks()
	{
		var detector = new GameObject("Network").AddComponent<DetectNetworkReachability>();
		var results = new List<bool>();
		// With no network, and then over carrier data, the callback gets false at once, before any
		// frame runs.
		detector.StartCoroutine(detector.ExecuteAfterPing("127.0.0.1", results.Add));
		Assert.Equal(new[] { false }, results);

		Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		detector.StartCoroutine(detector.ExecuteAfterPing("127.0.0.1", results.Add));
		Assert.Equal(new[] { false, false }, results);

		// Over the local network, a ping to the loopback address answers true and marks the
		// internet as available.
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		detector.StartCoroutine(detector.ExecuteAfterPing("127.0.0.1", results.Add));
		for (int i = 0; i < 500 && results.Count < 3; i++)
		{
			System.Threading.Thread.Sleep(5);
			FrameLoop.Step();
		}
		Assert.Equal(new[] { false, false, true }, results);
		Assert.True(detector.InternetAvailable);
	}

	[Fact]
	public void APingStartedWhileOneIsInFlightEndsCleanly()
	{
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		var detector = new GameObject("Network").AddComponent<DetectNetworkReachability>();
		var results = new List<bool>();
		// Two pings are started back to back. Both report true, and IsPending is false once both
		// have ended.
		detector.StartCoroutine(detector.ExecuteAfterPing("127.0.0.1", results.Add));
		detector.StartCoroutine(detector.ExecuteAfterPing("127.0.0.1", results.Add));
		for (int i = 0; i < 500 && (results.Count < 2 || detector.IsPending); i++)
		{
			System.Threading.Thread.Sleep(5);
			FrameLoop.Step();
		}
		Assert.Equal(new[] { true, true }, results);
		Assert.False(detector.IsPending);
	}
}
