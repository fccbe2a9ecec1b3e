/*
 * Scales the target, or this object's own transform when none is set, toward the serialized scale
 * while the trigger is active, and back when it ends.
 */
using UnityEngine;

[AddComponentMenu("ELBERO/UI/ButtonTweens/ButtonTweens Scale")]
public class UIButtonPressTweenScale : AbstractUIButtonPressTween
{
	[SerializeField]
	private Transform tweenTarget;

	[SerializeField]
	private Vector3 scale = new Vector3(0.98f, 0.98f, 0.98f);

	protected override AbstractTweenProperty CreateTweenProperty()
	{
		return new ScaleTweenProperty(this.scale, false);
	}

	protected override object GetTweenTarget()
	{
		return this.tweenTarget != null ? this.tweenTarget : cachedTransform;
	}
}
