/*
 * Pooled event carrying an achievement id and two flags; returning it to the pool resets all three
 * to null or false.
 */
using UnityEngine;

public class AchievementEvent : GameEvent
{
	public string AchievementId {
		get;
		set;
	}

	public bool Completed {
		get;
		set;
	}

	public bool ShouldDisplayNotification {
		get;
		set;
	}
	
	public override void OnReturnedToPool()
	{
		base.OnReturnedToPool();
		this.AchievementId = null;
		this.ShouldDisplayNotification = false;
		this.Completed = false;
	}
}
