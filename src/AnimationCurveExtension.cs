/*
 * Sets each key's tangents to the slope toward its neighbours, so every segment between two keys
 * becomes a straight line.
 */
using UnityEngine;

public static class AnimationCurveExtension
{
	public static void MakeLinear(this AnimationCurve curve)
	{
		Keyframe[] keys = curve.keys;
		
		for (int i = 0; i < keys.Length; ++i) {
			if (i > 0) {
				// Slope to the previous key: keys at (0,0) and (2,4) give 4/2 = 2; two keys at the
				// same time give an infinite or NaN slope.
				keys[i].inTangent = (keys[i].value - keys[i - 1].value) / (keys[i].time - keys[i - 1].time);
			}
			if (i < keys.Length - 1) {
				keys[i].outTangent = (keys[i + 1].value - keys[i].value) / (keys[i + 1].time - keys[i].time);
			}
		}
		
		// AnimationCurve.keys hands out a copy, so the edited array must be assigned back for the
		// curve to change.
		curve.keys = keys;
	}
}
