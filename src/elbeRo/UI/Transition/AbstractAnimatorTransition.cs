/*
 * Base for transitions that leave the visual work to an Animator. The tween it builds carries no
 * properties, only the duration and config, so it acts as a timer for the start and completion
 * callbacks. When a tween-in or tween-out starts, the subclass's PerformAction runs before the
 * caller's onStart, using a parameter hash computed once in Awake.
 */
using UnityEngine;

namespace elbeRo.UI.Transition 
{
	/// <summary>
	/// アニメーション関数用の抽象クラス
	/// </summary>
	[AddComponentMenu("")]
	public abstract class AbstractAnimatorTransition : AbstractTransition
	{	
		[SerializeField]
		Animator	target = null;
		[SerializeField]
		string parameterName = null;
		
		int parameterHash = 0;
		
		protected Animator Target
		{
			get
			{
				// Falls back to the Animator on this object when none is assigned.
				if (!target)
				{
					target = GetComponent<Animator>();
				}
				
				return target;
			}
		}
		
		protected int ParameterHash
		{
			get
			{
				return parameterHash;
			}
		}
		
	
		protected abstract void PerformAction();
		
		protected override void Awake()
		{
			base.Awake();
			
			parameterHash = Animator.StringToHash(parameterName);
		}
		
		protected override GoTween CreateTween()
		{
			GoTween tween		= new GoTween(transform, time, CreateConfig());

			return tween;
		}
		
		protected override void TweenInInternal(System.Action<AbstractTransition> onStart = null, System.Action<AbstractTransition> onComplete = null)
		{
			base.TweenInInternal(delegate 
			{ 
				PerformAction();
				
				if (onStart != null)
				{
					onStart(this);
				}
			},
			onComplete);
		}
		
		protected override void TweenOutInternal(System.Action<AbstractTransition> onStart = null, System.Action<AbstractTransition> onComplete = null)
		{
			
			base.TweenOutInternal(delegate { 
				PerformAction();
				
				if (onStart != null)
				{
					onStart(this);
				}
			},
			onComplete);
		}

	}
}
