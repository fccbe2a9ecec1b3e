/*
 * Owns one tween per component, built lazily, that animates a property the subclass creates on a
 * target the subclass chooses. Subclasses only call StartTween and StopTween. StartTween plays
 * forward with the ease-in curve from wherever the tween currently is, and StopTween plays
 * backwards with the ease-out curve, so an interrupted effect reverses from its current point.
 * Disabling the component or returning it to a pool rewinds the tween to time zero.
 */
using UnityEngine;

[AddComponentMenu("")]
public abstract class AbstractUIButtonTweener : CachedMonoBehaviour
{
	[SerializeField]
	protected float time = 1f;
	
	[SerializeField]
	protected float delay;
	
	[SerializeField]
	protected GoEaseType easeIn;
	
	[SerializeField]
	protected GoEaseType easeOut;
	
	
	[SerializeField]
	protected GoUpdateType updateMethod = GoUpdateType.TimeScaleIndependentUpdate;
	
	protected GoTween currentTweenDoNotUseDirectly;

	private AbstractTweenProperty tweenProperty;

	
	
	protected abstract AbstractTweenProperty CreateTweenProperty();
	
	protected abstract object GetTweenTarget();
	
	
	protected GoTween CurrentTween
	{
		get
		{
			if (currentTweenDoNotUseDirectly == null) 
			{
				// The tween is built on first access, so the subclass's target and property are
				// read at that point. It stays paused and remains registered after it completes,
				// so it can be replayed.
				currentTweenDoNotUseDirectly = new GoTween(GetTweenTarget(), time, new GoTweenConfig().setDelay(delay).setUpdateType(updateMethod));
	
				// create the property and add it to the tween
				this.tweenProperty = CreateTweenProperty();
				currentTweenDoNotUseDirectly.addTweenProperty(tweenProperty);
				
				currentTweenDoNotUseDirectly.pause();
				currentTweenDoNotUseDirectly.autoRemoveOnComplete = false;
				Go.addTween(currentTweenDoNotUseDirectly);
			}
			return currentTweenDoNotUseDirectly;
		}
	}

	protected virtual void OnDisable() 
	{
		if (!IsApplicationShuttingDown)
		{
			CurrentTween.restart(true);
			CurrentTween.pause();
			CurrentTween.goTo(0, true);
		}
	}

	protected virtual void StartTween() 
	{
		var elapsedTime = this.CurrentTween.totalElapsedTime;
		
		// Seeking to zero before prepareForUse makes that call run against the target's untweened
		// state; afterwards the tween returns to its previous elapsed time.
		this.CurrentTween.goTo(0, true);
		this.tweenProperty.prepareForUse();
		
		this.CurrentTween.goTo(elapsedTime);

		this.CurrentTween.easeType = easeIn;
		this.CurrentTween.playForward();
	}
	
	protected virtual void StopTween()
	{
		var numTotal = this.CurrentTween.totalElapsedTime;
		
		this.CurrentTween.easeType = easeOut;
		this.CurrentTween.playBackwards();
	}


	protected virtual void OnReturnedToPool()
	{
		CurrentTween.restart(true);
		CurrentTween.pause();
		CurrentTween.goTo(0, true);
	}
}
