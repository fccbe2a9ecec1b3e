/*
 * Drives the shared tween from events on the object's UGUIEventListener. Awake subscribes only the
 * handlers the serialized trigger needs. Click and pointer down start the tween, pointer up
 * reverses it, and gaze starts or reverses it only when its state changes. OnReturnedToPool
 * rewinds the tween through the base class and then drops every subscription.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace elbeRo.UI.UGUI
{
	[AddComponentMenu("")]
	public abstract class AbstractUGUIButtonTween : AbstractUIButtonTweener
	{
		[SerializeField]
		protected UGUIEventType trigger;

		private bool wasHovered;
		
		
		protected override void Awake()
		{
			base.Awake();

			// register trigger events
			var events = UGUIEventListener.Get(gameObject);

			// Unsubscribing first prevents duplicate handlers if Awake runs again on the same
			// object.
			events.onPointerClick -= HandleClick;
			events.onGazedAt -= HandleHover;
			events.onPointerDown -= HandlePointerDown;
			events.onPointerUp -= HandlePointerUp;

			switch (trigger)
			{
				case UGUIEventType.OnPointerClick:
					events.onPointerClick += HandleClick;
					break;
				case UGUIEventType.OnGazedAt:
					events.onGazedAt += HandleHover;
					break;
				// OnPointerPress pairs both handlers so the tween plays while held and reverses on
				// release; OnPointerDown alone has no event that reverses it.
				case UGUIEventType.OnPointerPress:
					events.onPointerDown += HandlePointerDown;
					events.onPointerUp += HandlePointerUp;
					break;
				case UGUIEventType.OnPointerDown:
					events.onPointerDown += HandlePointerDown;
					break;
				case UGUIEventType.OnPointerUp:
					events.onPointerUp += HandlePointerUp;
					break;
			}
		}

		private void HandlePress(bool pressed)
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

		private void HandlePointerDown(GameObject go)
		{
			HandlePress(true);
		}

		private void HandlePointerUp(GameObject go)
		{
			HandlePress(false);
		} 
		
		private void HandleHover(GameObject go, bool hover) 
		{
			if (wasHovered != hover) 
			{
				wasHovered = hover;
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

		private void HandleClick(GameObject go) 
		{
			StartTween();
		}

		protected override void OnReturnedToPool()
		{
			base.OnReturnedToPool();

			var events = UGUIEventListener.Get(gameObject);
			events.onPointerClick -= HandleClick;
			events.onGazedAt -= HandleHover;
			events.onPointerDown -= HandlePointerDown;
			events.onPointerUp -= HandlePointerUp;
		}
	}
}
