/*
 * Moves the target, which defaults to this object's transform, by the serialized offset while the
 * trigger is active, and back when it ends.
 */
using UnityEngine;

[AddComponentMenu("ELBERO/UI/ButtonTweens/ButtonTween Offset")]
public class UIButtonTweenOffset : AbstractUIButtonPressTween 
{
	[SerializeField]
	private Transform tweenTarget;
	
	[SerializeField]
	private Vector3 offset = new Vector3(2, -2);

	protected override void Awake()
	{
		base.Awake();
		
		// The default is assigned in Awake, before the tween is first built from this target.
		if (tweenTarget == null)
		{
			tweenTarget = cachedTransform;
		}
	}
	
	protected override AbstractTweenProperty CreateTweenProperty()
	{
		return new PositionTweenProperty(this.offset, true, true);
	}

	protected override object GetTweenTarget()
	{
		return this.tweenTarget;
	}
}
