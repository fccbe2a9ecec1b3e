/*
 * Tweens a UIWidget's color, alpha included, to the configured color. It uses the assigned widget
 * or, when none is set, the one on this object.
 */
using UnityEngine;

namespace elbeRo.UI.Transition 
{
	[AddComponentMenu("ELBERO/UI/Transition/Transition: Widget Color")]
	public class WidgetColorTransition : AbstractTransition
	{
		[SerializeField]
		Color color;
		
		[SerializeField]
		UIWidget widget = null;
		
		#region Creation & Injection
		public WidgetColorTransition() 
		{

		}
		#endregion

		UIWidget Widget
		{
			get
			{
				if (!widget)
				{
					widget = GetComponent<UIWidget>();
				}
				
				return widget;
			}
		}
		
		protected override GoTween CreateTween()
		{
			GoTween tween		    = new GoTween(Widget, time, CreateConfig());
			tween.addTweenProperty(new ColorTweenProperty("color", color));

			return tween;
		}
	}
}
