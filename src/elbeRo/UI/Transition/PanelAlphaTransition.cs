/*
 * Fades a UIPanel's alpha to the configured value by tweening the panel's "alpha" member. It uses
 * the assigned panel or, when none is set, the one on this object.
 */
using UnityEngine;

namespace elbeRo.UI.Transition 
{
	/// <summary>
	/// パネルのアルファ値を遷移させるためのクラス
	/// </summary>
	[AddComponentMenu("ELBERO/UI/Transition/Transition: Panel Alpha")]
	public class PanelAlphaTransition : AbstractTransition
	{
		[Range(0, 1)]
		[SerializeField]
		float alpha = 0.0f;
		
	    [SerializeField]
		UIPanel panel = null;
	
		UIPanel Panel
		{
			get
			{
				if(panel == null)
				{
					panel = GetComponent<UIPanel>();
				}
				
				return panel;
			}
		}
		
		protected override GoTween CreateTween()
		{
			GoTween tween		= new GoTween(Panel, time, CreateConfig());
			tween.addTweenProperty(new FloatTweenProperty("alpha", alpha));

			return tween;
		}
	}
}
