/*
 * Plays an audio object when one chosen UGUIEventListener event fires on this GameObject, adding
 * the listener if it is missing. Awake subscribes once according to eventType, and any other
 * eventType subscribes nothing. Play checks enabled, so a disabled component stays silent while
 * still subscribed.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace elbeRo.UI.UGUI
{
	public class UGUISound : CachedMonoBehaviour
	{
		[SerializeField]
		private UGUIEventType eventType;

		[SerializeField, FormerlySerializedAs("onClickSound")]
		private AudioObject sound;

		protected override void Awake()
		{
			base.Awake();

			switch(eventType)
			{
				case UGUIEventType.OnPointerClick:
					UGUIEventListener.Get(cachedGameObject).onPointerClick += Play;
					break;
				case UGUIEventType.OnPointerPress:
					UGUIEventListener.Get(cachedGameObject).onPointerPress += PlayGazed;
					break;
				case UGUIEventType.OnGazedAt:
					UGUIEventListener.Get(cachedGameObject).onGazedAt += PlayGazed;
					break;
				case UGUIEventType.OnPointerDown:
					UGUIEventListener.Get(cachedGameObject).onPointerDown += Play;
					break;
				case UGUIEventType.OnPointerUp:
					UGUIEventListener.Get(cachedGameObject).onPointerUp += Play;
					break;
				case UGUIEventType.OnPointerEnter:
					UGUIEventListener.Get(cachedGameObject).onPointerEnter += Play;
					break;
				case UGUIEventType.OnPointerExit:
					UGUIEventListener.Get(cachedGameObject).onPointerExit += Play;
					break;
			}
		}

		public void Play(GameObject go)
		{
			if(sound && this.enabled)
			{
				AudioManager.Play(sound);
			}
		}

		/// <summary>
		/// Ignores the bool, so bool events play the sound on both edges: enter and exit, or press
		/// and release.
		/// </summary>
		public void PlayGazed(GameObject go, bool gazed = false)
		{
			Play(go);
		}
	}
}
