/*
 * Combines position, rotation and scale changes into one tween, so all three move together with
 * the same time and ease. Position and rotation follow the local and relative flags, while scale
 * follows only the relative flag.
 */
using UnityEngine;
using SP = UnityEngine.Serialization.FormerlySerializedAsAttribute; // renamed from offset to position

namespace elbeRo.UI.Transition 
{
	[AddComponentMenu("ELBERO/UI/Transition/Transition: Transform")]
	public class TransformTransition : AbstractTransformTransition
	{
        [SerializeField, SP("offset")] 
		Vector3 position = Vector3.zero;
		[SerializeField]
		Quaternion rotation;
		[SerializeField]
		Vector3 scale = Vector3.zero;
		
		protected override GoTween CreateTween()
		{
			GoTween tween		= new GoTween(transform, time, CreateConfig());
			tween.addTweenProperty(new PositionTweenProperty(position, isRelativ, islocal));
			tween.addTweenProperty(new RotationQuaternionTweenProperty(rotation, isRelativ, islocal));
			tween.addTweenProperty(new ScaleTweenProperty(scale, isRelativ));

			return tween;
		}
	}
}
