/*
 * Pooled event carrying whether the game is paused; Paused resets to false on return.
 */
using UnityEngine;

public class GamePauseEvent : GameEvent
{
	public bool Paused {
		get;
		set;
	}

	public override void OnReturnedToPool()
	{
		base.OnReturnedToPool();
		this.Paused = false;
	}
}
