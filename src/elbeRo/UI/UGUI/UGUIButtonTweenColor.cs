/*
 * Tweens the color property of the serialized Image toward the serialized color while the trigger
 * is active, and back when it ends.
 */
using UnityEngine;
using UnityEngine.UI;

namespace elbeRo.UI.UGUI
{
	[AddComponentMenu("ELBERO/UI/ButtonTweens/UI: UGUI ButtonTweenColor")]
	public class UGUIButtonTweenColor : AbstractUGUIButtonTween
	{
		[SerializeField]
		private Image tweenTarget;


		[SerializeField]
		private Color color = Color.white;


		protected override AbstractTweenProperty CreateTweenProperty()
		{
			return new ColorTweenProperty("color", this.color, false);
		}

		protected override object GetTweenTarget()
		{
			return this.tweenTarget;
		}
	}
}
