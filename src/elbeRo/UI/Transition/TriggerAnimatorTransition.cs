/*
 * Fires the configured Animator trigger whenever its transition's tween starts, in either
 * direction.
 */
using UnityEngine;

namespace elbeRo.UI.Transition 
{
	/// <summary>
	/// アニメーション遷移用
	/// </summary>
	[AddComponentMenu("ELBERO/UI/Transition/Transition: Animator Trigger")]
	public class TriggerAnimatorTransition : AbstractAnimatorTransition
	{
		protected override void PerformAction()
		{
			Target.SetTrigger(ParameterHash);
		}
	}
}
