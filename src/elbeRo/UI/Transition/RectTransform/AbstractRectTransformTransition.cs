/*
 * Shared relative flag and speed setting for transitions that move RectTransform anchored
 * positions.
 */
using UnityEngine;

namespace elbeRo.UI.Transition.RectTransform 
{
	public abstract class AbstractRectTransformTransition : AbstractTransition
	{
		[SerializeField]
		protected bool		isRelativ = true;
		[SerializeField]
		protected float		speed = -1.0f;
	}
}
