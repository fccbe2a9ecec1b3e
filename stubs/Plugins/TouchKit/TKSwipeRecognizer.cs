// Stands in for the TouchKit plugin (not in the tree): the swipe recognizer. A swipe is a touch that moved at
// least the minimum distance along one axis, at most the allowed variance across it, within half a second.
using System;
using UnityEngine;

public class TKSwipeRecognizer : TKAbstractGestureRecognizer
{
	const float timeToSwipe = 0.5f;

	public event Action<TKSwipeRecognizer> gestureRecognizedEvent;

	readonly TKSwipeDirection _swipesToDetect;
	readonly float _minimumDistance;
	readonly float _allowedVariance;

	public TKSwipeRecognizer(TKSwipeDirection swipesToDetect, float minimumDistance, float allowedVariance)
	{
		_swipesToDetect = swipesToDetect;
		_minimumDistance = minimumDistance;
		_allowedVariance = allowedVariance;
	}

	protected override void touchEnded(Vector2 delta, float duration)
	{
		if (duration > timeToSwipe)
			return;
		TKSwipeDirection direction;
		if (Mathf.Abs(delta.x) >= _minimumDistance && Mathf.Abs(delta.y) <= _allowedVariance)
			direction = delta.x > 0f ? TKSwipeDirection.Right : TKSwipeDirection.Left;
		else if (Mathf.Abs(delta.y) >= _minimumDistance && Mathf.Abs(delta.x) <= _allowedVariance)
			direction = delta.y > 0f ? TKSwipeDirection.Up : TKSwipeDirection.Down;
		else
			return;
		if ((_swipesToDetect & direction) != 0 && gestureRecognizedEvent != null)
			gestureRecognizedEvent(this);
	}
}
