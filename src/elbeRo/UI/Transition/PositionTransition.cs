/*
 * Moves the object to, or by, a configured position, in local or world space and as a relative or
 * absolute target, following the inherited flags.
 */
using UnityEngine;
using SP = UnityEngine.Serialization.FormerlySerializedAsAttribute; // renamed from offset to position

/// <summary>
/// 指定の座標に移動するためのクラス
/// </summary>
namespace elbeRo.UI.Transition 
{
	[AddComponentMenu("ELBERO/UI/Transition/Transition: Position")]
	public class PositionTransition : AbstractTransformTransition
	{
        [SerializeField, SP("offset")]
		Vector3 position = Vector3.zero;
		
		protected override GoTween CreateTween()
		{
			//緩急計算
			float timeTemp = time;

			// A time of 0 or less with a positive speed gives the position's length over speed in
			// seconds, at least 0.001.
			if (timeTemp <= 0.0f && speed > 0.0f)
			{
				timeTemp = Mathf.Max(0.001f, position.magnitude / speed);
			}


			GoTween tween		= new GoTween(transform, timeTemp, CreateConfig());
			tween.addTweenProperty(new PositionTweenProperty(position, isRelativ, islocal));

			return tween;
		}
	}
}
