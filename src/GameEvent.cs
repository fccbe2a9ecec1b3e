/*
 * Base for pooled events; subclasses override OnReturnedToPool to reset their fields.
 */
using UnityEngine;

public class GameEvent : IEvent, IPoolObject
{
	public virtual void OnReturnedToPool()
	{
	}
}
