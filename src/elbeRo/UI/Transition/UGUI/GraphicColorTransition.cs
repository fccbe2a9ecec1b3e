/*
 * Tweens a UI Graphic's color to a configured color or, with onlyAlpha set, to the graphic's own
 * color with only its alpha replaced.
 */
using UnityEngine;

namespace elbeRo.UI.Transition.UGUI 
{
	using UI		= UnityEngine.UI;

	/// <summary>
	/// Graphic用のカラー遷移用クラス
	/// </summary>
	[AddComponentMenu("ELBERO/UI/Transition/Transition: Graphic Color")]
	public class GraphicColorTransition : AbstractTransition
	{
        [SerializeField]
	    bool onlyAlpha;
	
        [SerializeField]
        [HideIf("onlyAlpha", true)]
		Color color;
        [SerializeField]
        [HideIf("onlyAlpha", false)]
        [Range(0, 1)]
        float alpha = 0.0f;
	
        [SerializeField]
		UI.Graphic graphic = null;
		
		#region Creation & Injection
		public GraphicColorTransition() 
		{

		}
		#endregion

		UI.Graphic Graphic
		{
			get
			{
				if (!graphic)
				{
					graphic = GetComponent<UI.Graphic>();
				}
				
				return graphic;
			}
		}
		
		protected override GoTween CreateTween()
		{
			Color newColor	= color;
			// The RGB is read when the tween is built, which CurrentTween does once. For example,
			// a current color of (1, 0.5, 0, 1) with alpha 0 targets (1, 0.5, 0, 0).
			if (onlyAlpha)
			{
				newColor		= Graphic.color;
				newColor.a		= alpha;
			}
			
			GoTween tween		= new GoTween(Graphic, time, CreateConfig());
			tween.addTweenProperty(new ColorTweenProperty("color", newColor));
			
			return tween;
		}
	}
}
