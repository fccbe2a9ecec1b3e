/*
 * Pooled event carrying the network reachability; it resets to NotReachable on return to the pool.
 */
using UnityEngine;

public class NetworkReachabilityEvent : GameEvent
{
	public NetworkReachability Reachability {
		get;
		set;
	}
	
	public override void OnReturnedToPool()
	{
		base.OnReturnedToPool();
		this.Reachability = NetworkReachability.NotReachable;
	}
}
