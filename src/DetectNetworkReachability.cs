/*
 * Tracks network state in two ways. A coroutine started on awake compares
 * Application.internetReachability each frame and sends an event when it changes. ExecuteAfterPing
 * checks real internet access by sending a ping and yielding until the completion callback clears
 * the ping field. InternetAvailable is shared by both ping steps: it is set false when the device
 * has no usable network, and otherwise set from the reply status.
 */
using System;
using System.Collections;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using UnityEngine;

[AddComponentMenu("ELBERO/General/DetectNetworkReachability")]
public class DetectNetworkReachability : MonoBehaviourSingleton<DetectNetworkReachability>
{
	[SerializeField] bool allowCarrierDataNetwork = false;
	[SerializeField] string pingAddress = "8.8.8.8";
	/// <summary>
	/// Ping timeout in milliseconds, passed to SendAsync.
	/// </summary>
	[SerializeField] int timeOut = 5000;

	NetworkReachability lastReachability = NetworkReachability.NotReachable;
	Coroutine detectCoroutine = null;
	System.Net.NetworkInformation.Ping ping = null;
	float pingStartTime = 0.0f;

	public bool IsPending { get { return !(ping == null); } }
	public bool InternetAvailable { get; private set; }

	protected override void OnAwake()
	{
		base.OnAwake();

		InternetAvailable = false;

		detectCoroutine = Coroutine.Create(DetectReachability(), true, null);
	}

	protected override void OnDestroy()
	{
		if (detectCoroutine != null)
		{
			detectCoroutine.KillCoroutine();
			detectCoroutine = null;
		}

		base.OnDestroy();
	}

	public IEnumerator ExecuteAfterPing(string pingAddress = null, Action<bool> onComplete = null )
	{
		// Passing an address drops any ping already held so a new one is sent; without one, a ping
		// already pending is simply awaited.
		if(pingAddress != null )
		{
			ping = null;
			InternetAvailable = false;
			PingReachability(pingAddress);
		}
		else
		{
			PingReachability(null);
		}

		// Ends once the callback clears ping, or at once if PingReachability returned early
		// without sending.
		while (IsPending)
		{
			yield return null;
		}

		if(onComplete != null )
		{
			onComplete(InternetAvailable);
		}
	}

	void PingReachability(string pingAddress = null)
	{
		if (!IsPending)
		{
			// A local network goes straight to the ping; carrier data does so only when
			// allowCarrierDataNetwork is true; anything else is reported unavailable with no ping
			// sent.
			switch (Application.internetReachability)
			{
				case NetworkReachability.ReachableViaLocalAreaNetwork:
					break;
				case NetworkReachability.ReachableViaCarrierDataNetwork:
					if (allowCarrierDataNetwork == false)
					{
						InternetAvailable = false;
						return;
					}
					break;
				default:
					InternetAvailable = false;
					return;
			}

			AutoResetEvent waiter = new AutoResetEvent(false);

			ping = new System.Net.NetworkInformation.Ping();
			ping.PingCompleted += new PingCompletedEventHandler(PingCompletedCallback);

			byte[] buffer = Encoding.ASCII.GetBytes("aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa");
			PingOptions options = new PingOptions(64, true);

			ping.SendAsync(pingAddress ?? this.pingAddress, timeOut, buffer, options, waiter);
		}
	}

	void PingCompletedCallback(object sender, PingCompletedEventArgs e)
	{
		if (e.Cancelled || e.Error != null)
		{
			Debug.LogError(e.Error == null ? "ping cancelled" : "Ping failed: " + e.Error.ToString());
			InternetAvailable = false;
		}

		PingReply reply = e.Reply;

		if (reply != null)
		{
			InternetAvailable = reply.Status == IPStatus.Success;
		}

		// The field may already hold a newer ping that ExecuteAfterPing started; only the finished one ends.
		((System.Net.NetworkInformation.Ping)sender).Dispose();
		if (ping == sender)
			ping = null;
	}

	IEnumerator DetectReachability()
	{
		while (true)
		{
			// lastReachability starts as NotReachable, so on a connected device the first frame
			// already sends an event.
			if (lastReachability != Application.internetReachability)
			{
				lastReachability = Application.internetReachability;

				Singleton<EventSystem>.Instance.SendEvent(ObjectPoolManager.CreateObject<NetworkReachabilityEvent>((e) => { e.Reachability = lastReachability; }));
			}

			yield return null;
		}
	}
}
