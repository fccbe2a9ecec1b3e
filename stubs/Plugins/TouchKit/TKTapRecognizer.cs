// Stands in for the TouchKit plugin (not in the tree): the tap recognizer. A tap is a touch that went up within
// the maximum duration, having moved at most the maximum distance (pixels).
using System;
using UnityEngine;

public class TKTapRecognizer : TKAbstractGestureRecognizer
{
	public event Action<TKTapRecognizer> gestureRecognizedEvent;

	readonly float _maxDuration;
	readonly float _maxDeltaMovement;

	public TKTapRecognizer(float maxDurationForTapConsideration = 0.5f, float maxDeltaMovementForTapConsideration = 15f)
	{
		_maxDuration = maxDurationForTapConsideration;
		_maxDeltaMovement = maxDeltaMovementForTapConsideration;
	}

	protected override void touchEnded(Vector2 delta, float duration)
	{
		if (duration <= _maxDuration && delta.magnitude <= _maxDeltaMovement && gestureRecognizedEvent != null)
			gestureRecognizedEvent(this);
	}
}
