/*
 * Rotates the transform to, or by, a configured quaternion over the set time, following the
 * inherited local and relative flags; speed is not used.
 */
using UnityEngine;

namespace elbeRo.UI.Transition 
{
	[AddComponentMenu("ELBERO/UI/Transition/Transition: Rotation")]
	public class RotationTransition : AbstractTransformTransition
	{
		[SerializeField]
		Quaternion rotation;
		
		protected override GoTween CreateTween()
		{
			GoTween tween		= new GoTween(transform, time, CreateConfig());
			tween.addTweenProperty(new RotationQuaternionTweenProperty(rotation, isRelativ, islocal));

			return tween;
		}
	}
}
