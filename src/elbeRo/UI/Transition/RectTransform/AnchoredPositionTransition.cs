/*
 * Tweens a RectTransform's anchored position to, or by, a configured vector. When time is not
 * positive and speed is, the duration is the vector's length over speed, at least 0.001 s.
 */
using UnityEngine;

/// <summary>
/// アンカー遷移
/// </summary>
namespace elbeRo.UI.Transition.RectTransform 
{
	[AddComponentMenu("ELBERO/UI/Transition/Transition: Anchored Position")]
	public class AnchoredPositionTransition : AbstractRectTransformTransition
	{
		[SerializeField]
		Vector2 position = Vector2.zero;
		
		protected override GoTween CreateTween()
		{
			//緩急計算
			float timeTemp = time;

			if (timeTemp <= 0.0f && speed > 0.0f)
			{
				timeTemp = Mathf.Max(0.001f, position.magnitude / speed);
			}

			GoTween tween		= new GoTween(transform, timeTemp, CreateConfig());
			tween.addTweenProperty(new AnchoredPositionTweenProperty(position, isRelativ));

			return tween;
		}
	}
}
