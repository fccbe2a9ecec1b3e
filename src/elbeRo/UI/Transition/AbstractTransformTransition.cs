/*
 * Shared inspector settings for transform transitions: local or world space, relative targets, and
 * a speed that subclasses use only when it is positive.
 */
using UnityEngine;

namespace elbeRo.UI.Transition 
{
	/// <summary>
	/// トランスフォーム関数用抽象クラス
	/// </summary>
	[AddComponentMenu("")]
	public abstract class AbstractTransformTransition : AbstractTransition
	{
		[SerializeField]
		protected bool		islocal = true;
		[SerializeField]
		protected bool		isRelativ = true;
		[SerializeField]
		protected float		speed = -1.0f;
		
		
	}
}
