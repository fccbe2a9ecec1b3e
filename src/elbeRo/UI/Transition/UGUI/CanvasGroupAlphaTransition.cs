/*
 * Fades a CanvasGroup's alpha to the configured value by tweening its "alpha" member. The group is
 * the assigned one or, when unset, the CanvasGroup on this object, which is looked up once and
 * then cached.
 */
using UnityEngine;

namespace elbeRo.UI.Transition.UGUI 
{
	/// <summary>
	/// キャンバスグループのアルファ値を操作するための物
	/// </summary>
	[AddComponentMenu("ELBERO/UI/Transition/Transition: CanvasGroup Alpha")]
	public class CanvasGroupAlphaTransition : AbstractTransition
	{
	    [Range(0, 1)]
		[SerializeField]
		float alpha = 0.0f;
		
		[SerializeField]
		CanvasGroup canvasGroup = null;
		
		#region Creation & Injection
		public CanvasGroupAlphaTransition() 
		{

		}
		#endregion

		CanvasGroup CanvasGroup
		{
			get
			{
				if(canvasGroup == null)
				{
					canvasGroup = GetComponent<CanvasGroup>();
				}
				
				return canvasGroup;
			}
		}
		
		protected override GoTween CreateTween()
		{
			GoTween tween		= new GoTween(CanvasGroup, time, CreateConfig());
			tween.addTweenProperty(new FloatTweenProperty("alpha", alpha));

			return tween;
		}
	}
}
