/*
 * Maps UI pointer events to tween playback for a button. Awake subscribes handlers on the object's
 * UIEventListener according to the serialized trigger. Each handler calls StartTween to play the
 * shared tween forward, or StopTween to play it backwards. A single bool tracks hover state so
 * that repeated hover reports do not restart the tween. OnReturnedToPool clears that flag and
 * unsubscribes every handler before the base class rewinds the tween.
 */
using UnityEngine;

[AddComponentMenu("")]
public abstract class AbstractUIButtonPressTween : AbstractUIButtonTweener 
{
	public enum Type
	{
		OnPress,
		OnHover,
		OnDragOver,
		OnClick
	}

	[SerializeField]
	protected Type trigger;

	
	private bool wasHovered;

	
	protected override void Awake() 
	{
		base.Awake();
	
		// register trigger events
		UIEventListener events = UIEventListener.Get(gameObject);

		// All handlers are removed first so that a second Awake cannot subscribe the same handler
		// twice; removing a handler that is not subscribed does nothing.
		events.onPress -= HandlePress;
		events.onClick -= HandleClick;
		events.onHover -= HandleHover;
		events.onPress -= HandleHoverPress;
		events.onDragOut -= HandleDragOut;
		events.onDragOver -= HandleDragOver;
			
		switch (trigger) 
		{
			case Type.OnPress:
				events.onPress += HandlePress;
				break;
			case Type.OnClick:
				events.onClick += HandleClick;
				break;
			case Type.OnHover:
				events.onHover += HandleHover;
				// Releasing a press also ends the hover effect unless the pointer still highlights
				// this object.
				events.onPress += HandleHoverPress;
				break;
			case Type.OnDragOver:
				events.onDragOver += HandleDragOver;
				events.onDragOut += HandleDragOut;
				break;
		}
	}
		
	private void HandlePress(GameObject go, bool pressed)
	{
		if (pressed)
		{
			StartTween();
		}
		else
		{
			StopTween();
		}
	}
	
	private void HandleHover(GameObject go, bool hover) 
	{
		// Only a change in hover state acts, so repeated reports of the same value neither restart
		// nor reverse the tween.
		if (this.wasHovered != hover) 
		{
			this.wasHovered = hover;
			if (hover) 
			{
				StartTween();
			} 
			else 
			{
				StopTween();
			}
		}
	}

	private void HandleHoverPress(GameObject go, bool pressed) 
	{
		if (!pressed && !UICamera.IsHighlighted(go)) 
		{
			StopTween();
		}
	}

	private void HandleClick(GameObject go) 
	{
		StartTween();
	}

	private void HandleDragOver(GameObject go) 
	{
		StartTween();
	}

	private void HandleDragOut(GameObject go) 
	{
		StopTween();
	}

	
	protected override void OnReturnedToPool()
	{
		wasHovered = false;
	
		UIEventListener events = UIEventListener.Get(gameObject);
	
		events.onPress -= HandlePress;
		events.onClick -= HandleClick;
		events.onHover -= HandleHover;
		events.onPress -= HandleHoverPress;
		events.onDragOut -= HandleDragOut;
		events.onDragOver -= HandleDragOver;
		
		base.OnReturnedToPool();
	}
}
