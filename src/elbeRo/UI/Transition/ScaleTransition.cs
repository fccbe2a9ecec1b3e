/*
 * Scales the transform to, or by, a configured vector over the set time. Only the relative flag
 * applies; islocal and speed are not used.
 */
using UnityEngine;

namespace elbeRo.UI.Transition 
{
    /// <summary>
    /// 指定のスケールに合わせるためのクラス
    /// </summary>
	[AddComponentMenu("ELBERO/UI/Transition/Transition: Scale")]
	public class ScaleTransition : AbstractTransformTransition
	{
		[SerializeField]
		Vector3 scale = Vector3.one;
		
		protected override GoTween CreateTween()
		{
			GoTween tween		= new GoTween(transform, time, CreateConfig());
			tween.addTweenProperty(new ScaleTweenProperty(scale, isRelativ));

			return tween;
		}
	}
}
