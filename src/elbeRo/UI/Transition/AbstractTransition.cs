/*
 * Base class for UI transitions built on a single GoTween, which each subclass creates in
 * CreateTween. The tween is built lazily, kept paused and reusable, and driven in both directions.
 * TweenIn and TweenOut set the ease, the start and completion handlers and the playback direction,
 * then resume play, optionally disabling the object's Collider meanwhile. OnEnable and OnDisable
 * call DoReset to snap the tween to its resting end, and the type flags decide which of these
 * apply. The extension methods run a list of transitions together and report completion once all
 * of them have finished.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using SP = UnityEngine.Serialization.FormerlySerializedAsAttribute;

namespace elbeRo.UI.Transition 
{
	/// <summary>
	/// UITween用の抽象クラス
	/// </summary>
	[AddComponentMenu("")]
	public abstract partial class AbstractTransition : CachedMonoBehaviour, IReset
	{
	    #region Fields
	    
	    [SerializeField]
	    AudioObject audioObject;
	
		/// <summary>
		/// Delay and update mode go into every tween config that CreateConfig builds.
		/// </summary>
		[SerializeField]
		float delay							= 0f;
		[SerializeField]
		protected float time				= 1f;
		
		/// <summary>
		/// Ease for tween-in. It is swapped to its In/Out counterpart before use, because tween-in
		/// plays the tween backwards when invert is off.
		/// </summary>
		[SerializeField]
		[HideInInspector]
		GoEaseType easeIn					= GoEaseType.Linear;
		[SerializeField]
		[HideInInspector]
		GoEaseType easeOut					= GoEaseType.Linear;
		
		/// <summary>
		/// Used only when the matching ease type is AnimationCurve.
		/// </summary>
		[SerializeField]
		[HideInInspector]
		AnimationCurve easeInAnimationCurve	= null;
		[SerializeField]
		[HideInInspector]
		AnimationCurve easeOutAnimationCurve = null;

        /// <summary>
        /// Swaps which end of the tween counts as the rest state and which as the played-to state,
        /// for both playback and DoReset.
        /// </summary>
        [SerializeField]
        protected bool invert               = false;

        
		[SerializeField]
		bool disableColliderDuringTween		= true;

		[SerializeField]
		[EnumFlagMask]
		TransitionType type					= TransitionType.In | TransitionType.Out;

		[SerializeField]
		GoUpdateType updateMode				= GoUpdateType.TimeScaleIndependentUpdate;

		/// <summary>
		/// Backing store for CurrentTween; read it through that property so the tween is created
		/// and registered first.
		/// </summary>
		GoTween currentTweenDoNotUseDirectly	= null;
		
		#endregion
		#region Properties
		
		public bool ShouldTweenIn
		{
			get
			{
				return (this.type & TransitionType.In) == TransitionType.In;
			}
		}

		public bool ShouldTweenOut
		{
			get
			{
				return (this.type & TransitionType.Out) == TransitionType.Out;
			}
		}

		GoTween CurrentTween
		{
			get 
			{ 
				// Created on first use. It is paused so it does not start on its own, kept after
				// completion so it can be replayed in either direction, and registered with Go so
				// it gets updated.
				if (currentTweenDoNotUseDirectly == null)
				{
					currentTweenDoNotUseDirectly = CreateTween();
					
					currentTweenDoNotUseDirectly.pause();
					currentTweenDoNotUseDirectly.autoRemoveOnComplete = false;
					Go.addTween(currentTweenDoNotUseDirectly);
				}
				
				return currentTweenDoNotUseDirectly;
			}
		}


		#endregion
		

		#region MONO

		protected override void OnEnable()
		{
			base.OnEnable();

			if (ShouldTweenIn)
			{
				DoReset();
			}
		}
		
		/// <summary>
		/// Does nothing while the application is shutting down; otherwise a tween-out transition is
		/// snapped back to its rest state.
		/// </summary>
		protected virtual void OnDisable()
		{
			if( IsApplicationShuttingDown ) return;
			
			if (ShouldTweenOut)
			{
				DoReset();
			}
		}
		
		#endregion	
		
		
		#region Methods


		/// <summary>
		/// Jumps to the state a transition rests in before playing. With invert off, tween-in
		/// transitions sit at the tween's end, which TweenIn plays back from, and tween-out-only
		/// ones sit at its start; invert swaps the ends.
		/// </summary>
		public virtual void DoReset()
		{
			CurrentTween.pause();
			
			if (ShouldTweenIn)
			{
				CurrentTween.goTo(!invert ? CurrentTween.totalDuration : 0f, true);
			}
			else
			{
				CurrentTween.goTo(!invert ? 0 : CurrentTween.totalDuration, true);
			}
		}

		/// <summary>
		/// time is normalized: 0.5 on a 2-second tween moves to 1 second.
		/// </summary>
		public void GoTo(float time)
		{
			CurrentTween.goTo(CurrentTween.totalDuration * time, true);
		}

		/// <summary>
		/// When disableColliderDuringTween is set and a Collider exists, the collider is off while
		/// the tween runs. It is switched on in the completion callback, before the caller's
		/// onComplete.
		/// </summary>
		public void TweenIn(System.Action<AbstractTransition> onStart = null, System.Action<AbstractTransition> onComplete = null)
		{
			// Check Collider
			Collider cachedCollider = GetComponent<Collider>();
			
			bool wasColliderEnabled = false;
			if (disableColliderDuringTween && cachedCollider)
			{
				wasColliderEnabled = cachedCollider.enabled;
				
				cachedCollider.enabled = false;
			}
			
			// Start TweenIn
			TweenInInternal(onStart, delegate(AbstractTransition t)
			{
				if (disableColliderDuringTween && cachedCollider)
				{			
					cachedCollider.enabled = true;
				}
				
				if (onComplete != null)
				{
					onComplete(t);
				}
			});
		}
		
		public void TweenOut(System.Action<AbstractTransition> onStart = null, System.Action<AbstractTransition> onComplete = null)
		{
			// Check Collider
			Collider cachedCollider = GetComponent<Collider>();
			
			bool wasColliderEnabled = false;
			if (disableColliderDuringTween && cachedCollider)
			{
				wasColliderEnabled = cachedCollider.enabled;
				
				cachedCollider.enabled = false;
			}

			// Start TweenOut
			TweenOutInternal(onStart, delegate(AbstractTransition t)
			{
				if (disableColliderDuringTween && cachedCollider)
				{			
					cachedCollider.enabled = true;
				}
				
				if (onComplete != null)
				{
					onComplete(t);
				}
			});
		}	

		/// <summary>
		/// Each call installs fresh start and completion handlers bound to this call's callbacks,
		/// and the start handler also plays the sound.
		/// </summary>
		protected virtual void TweenInInternal(System.Action<AbstractTransition> onStart = null, System.Action<AbstractTransition> onComplete = null)
		{
			CurrentTween.easeType = GetInvertedEaseType(easeIn);
			if (CurrentTween.easeType == GoEaseType.AnimationCurve)
			{
				CurrentTween.easeCurve = easeInAnimationCurve;
			}
			CurrentTween.setonIterationStartHandler(delegate(AbstractGoTween goTween)
			{
				PlaySound();
				
				if (onStart != null)
				{
					onStart(this);
				}
			});
			CurrentTween.setOnCompleteHandler(delegate(AbstractGoTween t) 
			{ 
				if (onComplete != null)
				{
					onComplete(this);
				}
			});
			
			// Makes tween-in play backwards when invert is off and forwards when it is on. For
			// example, invert false with a forward tween gives false == false, so the tween is
			// reversed.
			if (invert == CurrentTween.isReversed)
			{
				CurrentTween.reverse();
			}
			
			// Play continues from the current elapsed time rather than restarting from either end.
			CurrentTween.goToAndPlay(!CurrentTween.isReversed? CurrentTween.totalElapsedTime : CurrentTween.totalElapsedTime, false);
			
		}
		
		protected virtual void TweenOutInternal(System.Action<AbstractTransition> onStart = null, System.Action<AbstractTransition> onComplete = null)
		{
			// The out ease is used unchanged, since tween-out plays forwards when invert is off.
			CurrentTween.easeType = easeOut;
			if (CurrentTween.easeType == GoEaseType.AnimationCurve)
			{
				CurrentTween.easeCurve = easeOutAnimationCurve;
			}
			CurrentTween.setonIterationStartHandler(delegate(AbstractGoTween goTween)
			{
				PlaySound();
				
				if (onStart != null)
				{
					onStart(this);
				}
			});
			CurrentTween.setOnCompleteHandler(delegate(AbstractGoTween t) 
			{ 
				if (onComplete != null)
				{
					onComplete(this);
				}
			});

			// Opposite of TweenInInternal: tween-out plays forwards unless invert is set.
			if (invert == !CurrentTween.isReversed)
			{
				CurrentTween.reverse();
			}
			
			CurrentTween.goToAndPlay(!CurrentTween.isReversed? CurrentTween.totalElapsedTime : CurrentTween.totalElapsedTime, false);
		}
		#endregion

		#region Methods: Protected

	    protected void PlaySound ()
	    {
	        if (audioObject)
	        {
	            AudioManager.Play(audioObject);
	        }
	    }

		/// <summary>
		/// Subclasses pass this into each GoTween they build, so delay and update mode apply to
		/// every transition type.
		/// </summary>
		protected GoTweenConfig CreateConfig()
		{
			return new GoTweenConfig().setDelay(delay).setUpdateType(updateMode);
		}
		
		
		/// <summary>
		/// Maps each In ease to its Out counterpart and back, for example QuadIn to QuadOut. Any
		/// other type, such as Linear or AnimationCurve, is returned unchanged.
		/// </summary>
		protected GoEaseType GetInvertedEaseType(GoEaseType easeType)
		{
			switch(easeType)
			{
				case GoEaseType.SineIn				: return GoEaseType.SineOut;
				case GoEaseType.SineOut				: return GoEaseType.SineIn;
				case GoEaseType.QuadIn				: return GoEaseType.QuadOut;
				case GoEaseType.QuadOut				: return GoEaseType.QuadIn;
				case GoEaseType.CubicIn				: return GoEaseType.CubicOut;
				case GoEaseType.CubicOut			: return GoEaseType.CubicIn;
				case GoEaseType.QuartIn				: return GoEaseType.QuartOut;
				case GoEaseType.QuartOut			: return GoEaseType.QuartIn;
				case GoEaseType.QuintIn				: return GoEaseType.QuintOut;
				case GoEaseType.QuintOut			: return GoEaseType.QuintIn;
				case GoEaseType.ExpoIn				: return GoEaseType.ExpoOut;
				case GoEaseType.ExpoOut				: return GoEaseType.ExpoIn;
				case GoEaseType.CircIn				: return GoEaseType.CircOut;
				case GoEaseType.CircOut				: return GoEaseType.CircIn;
				case GoEaseType.ElasticIn			: return GoEaseType.ElasticOut;
				case GoEaseType.ElasticOut			: return GoEaseType.ElasticIn;
				case GoEaseType.BackIn				: return GoEaseType.BackOut;
				case GoEaseType.BackOut				: return GoEaseType.BackIn;
				case GoEaseType.BounceIn			: return GoEaseType.BounceOut;
				case GoEaseType.BounceOut			: return GoEaseType.BounceIn;
				default								: return easeType;
			}			
		}

		#endregion
	}

	public static class AbstractTransitionExtension
	{
		#region Extension Methods: ICollection<UITween> --

		/// <summary>
		/// Starts every enabled transition that tweens in and calls onComplete once, after the last
		/// of them completes. For example, three entries with one disabled leave two pending, and
		/// onComplete fires when the second of those finishes.
		/// </summary>
		public static void TweenIn(this IList<AbstractTransition> transitons, System.Action onComplete = null)
		{
			int numPendingTweens = 0;

			int count = transitons.Count;
			for (int i = 0; i < count; ++i)
			{
				AbstractTransition tween = transitons[i];
				if (!tween.enabled || !tween.ShouldTweenIn)
				{
					continue;
				}

				++numPendingTweens;
				tween.TweenIn(null, delegate(AbstractTransition t)
				{
					--numPendingTweens;
					if (numPendingTweens == 0)
					{
						if (onComplete != null)
						{
							onComplete();
						}
					}
				});
			}

			// Covers the case where no transition qualified, so the caller is still notified right
			// away.
			if (numPendingTweens == 0)
			{
				if (onComplete != null)
				{
					onComplete();
				}
			}
		}

		/// <summary>
		/// Same counting as TweenIn, but filtered by ShouldTweenOut.
		/// </summary>
		public static void TweenOut(this IList<AbstractTransition> transitons, System.Action onComplete = null)
		{
			int numPendingTweens = 0;

			int count = transitons.Count;
			for (int i = 0; i < count; ++i)
			{
				AbstractTransition tween = transitons[i];
				if (!tween.enabled || !tween.ShouldTweenOut)
				{
					continue;
				}

				++numPendingTweens;
				tween.TweenOut(null, delegate(AbstractTransition t)
				{
					--numPendingTweens;
					if (numPendingTweens == 0)
					{
						if (onComplete != null)
						{
							onComplete();
						}
					}
				});
			}

			if (numPendingTweens == 0)
			{
				if (onComplete != null)
				{
					onComplete();
				}
			}
		}

		/// <summary>
		/// Applies the normalized time to every entry, including disabled ones.
		/// </summary>
		public static void GoTo(this IList<AbstractTransition> transitons, float normalizedTime)
		{
			int count = transitons.Count;
			for (int i = 0; i < count; ++i)
			{
				AbstractTransition tween = transitons[i];
				tween.GoTo(normalizedTime);
			}
		}
		#endregion
	}
}
