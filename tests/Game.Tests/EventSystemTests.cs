/*
 * Checks that Singleton<EventSystem> sends an event only to listeners of its exact type. The event
 * goes back to ObjectPoolManager's pool cleared, and removed listeners are no longer called.
 */
using UnityEngine;
using Xunit;

public class EventSystemTests
{
	[Fact]
	public void DispatchesByExactTypeAndReusesPooledEvents()
	{
		var events = Singleton<EventSystem>.Instance;
		NetworkReachabilityEvent received = null;
		NetworkReachability reachability = NetworkReachability.NotReachable;
		int baseCalls = 0;
		EventSystem.EventDelegate<NetworkReachabilityEvent> handler = e =>
		{
			received = e;
			reachability = e.Reachability;
		};
		EventSystem.EventDelegate<GameEvent> baseHandler = e => baseCalls++;
		events.AddListener(handler);
		events.AddListener(baseHandler);

		events.SendEvent<NetworkReachabilityEvent>(e => e.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork);
		Assert.Equal(NetworkReachability.ReachableViaLocalAreaNetwork, reachability);
		// The GameEvent listener is not called for a NetworkReachabilityEvent, so dispatch does
		// not go by base type.
		Assert.Equal(0, baseCalls);
		// Back in the pool and cleared, then handed out again.
		Assert.Equal(NetworkReachability.NotReachable, received.Reachability);
		Assert.Same(received, ObjectPoolManager.CreateObject<NetworkReachabilityEvent>());

		events.RemoveListener(handler);
		events.RemoveListener(baseHandler);
		reachability = NetworkReachability.NotReachable;
		events.SendEvent<NetworkReachabilityEvent>(e => e.Reachability = NetworkReachability.ReachableViaCarrierDataNetwork);
		Assert.Equal(NetworkReachability.NotReachable, reachability);
	}
}
