/*
 * Pooled event carrying a preferences key, which is cleared when pooled.
 */
using UnityEngine;

public class PlayerPrefsEvent : GameEvent
{
	public string Key {
		get;
		set;
	}

	public override void OnReturnedToPool()
	{
		base.OnReturnedToPool();
		this.Key = null;
	}
}
