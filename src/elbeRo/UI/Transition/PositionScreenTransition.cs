/*
 * Slides the object one screen's length in a chosen direction, measured in UIRoot units and
 * applied as a world-space relative move.
 */
using UnityEngine;

namespace elbeRo.UI.Transition 
{
	/// <summary>
	/// スクリーン座標を取得し、相対的に移動させるクラス
	/// </summary>
	[AddComponentMenu("ELBERO/UI/Transition/Transition: Position Screen")]
	public partial class PositionScreenTransition : AbstractTransformTransition
	{
		[SerializeField]
		ScreenDirection direction = ScreenDirection.Left;
		
		protected override GoTween CreateTween()
		{
			Vector3 offset		= GetOffset();

			//緩急計算
			float timeTemp = time;
			// When time is zero or less and speed is positive, duration is distance over speed, at
			// least 0.001 s. For example, 1280 units at speed 640 take 2 s.
			if (timeTemp <= 0.0f && speed > 0.0f)
			{
				timeTemp = Mathf.Max(0.001f, offset.magnitude / speed);
			}

			GoTween tween		= new GoTween(transform, timeTemp, CreateConfig());
			Transform rootTransform = GetComponentInParent<UIRoot>().transform;
			// Converts the offset from UIRoot-local to a world displacement, applied as relative
			// and non-local regardless of islocal and isRelativ.
			tween.addTweenProperty(new PositionTweenProperty(rootTransform.TransformPoint(offset) - rootTransform.position, true, false));

			return tween;
		}
		
		Vector3 GetOffset()
		{
			Vector3 offset = Vector3.zero;

			UIRoot root = GetComponentInParent<UIRoot>();

			// At 1920x1080 with activeHeight 720, the aspect is about 1.778, so Left gives (-1280,
			// 0, 0).
			float aspect = (float)Screen.width / (float)Screen.height;
			
			switch(direction)
			{
				case ScreenDirection.Left: offset		= Vector3.left	* aspect * root.activeHeight; break;
				case ScreenDirection.Right			: offset		= Vector3.right	* aspect * root.activeHeight; break;
				case ScreenDirection.Up				: offset		= Vector3.up	* root.activeHeight; break;
				case ScreenDirection.Down			: offset		= Vector3.down	* root.activeHeight; break;
			}
			
			return offset;
		}
	}
}
