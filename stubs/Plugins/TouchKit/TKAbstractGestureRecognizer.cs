// Stands in for the TouchKit plugin (not in the tree): the base of the gesture recognizers. It follows each
// finger from its Began to its Ended touch and hands the subclass where and how long the touch went.
using System.Collections.Generic;
using UnityEngine;

public abstract class TKAbstractGestureRecognizer
{
	public bool enabled = true;

	/// <summary>Where and when each finger now down touched (a repeated Began keeps the first).</summary>
	readonly Dictionary<int, KeyValuePair<Vector2, float>> _began = new Dictionary<int, KeyValuePair<Vector2, float>>();

	internal void recognizeTouches(Touch[] touches)
	{
		foreach (var touch in touches)
		{
			KeyValuePair<Vector2, float> start;
			if (touch.phase == TouchPhase.Began && !_began.ContainsKey(touch.fingerId))
				_began[touch.fingerId] = new KeyValuePair<Vector2, float>(touch.position, Time.time);
			else if (touch.phase == TouchPhase.Canceled)
				_began.Remove(touch.fingerId);
			else if (touch.phase == TouchPhase.Ended && _began.TryGetValue(touch.fingerId, out start))
			{
				_began.Remove(touch.fingerId);
				touchEnded(touch.position - start.Key, Time.time - start.Value);
			}
		}
	}

	/// <summary>A finger went up, having moved by delta (pixels) in duration (seconds).</summary>
	protected abstract void touchEnded(Vector2 delta, float duration);
}
