// Stands in for the Unity engine: uGUI's Slider, a value between 0 and 1 (a new Slider's range in Unity). Setting
// the value clamps it and, if it changed, calls onValueChanged with it. A press or drag sets it from where the pointer
// is across the slider's width, as Unity's horizontal slider: 0 at its left edge, 1 at its right.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Slider : Selectable, IPointerDownHandler, IDragHandler
	{
		public class SliderEvent : UnityEvent<float> { }

		[SerializeField]
		float m_Value;

		// Readonly, so a copy made by Instantiate starts without the original's listeners.
		readonly SliderEvent m_OnValueChanged = new SliderEvent();

		protected Slider() { }

		public SliderEvent onValueChanged { get { return m_OnValueChanged; } }

		public virtual float value
		{
			get { return m_Value; }
			set { Set(value, true); }
		}

		public virtual void OnPointerDown(PointerEventData eventData) { UpdateDrag(eventData); }

		public virtual void OnDrag(PointerEventData eventData) { UpdateDrag(eventData); }

		void UpdateDrag(PointerEventData eventData)
		{
			var rt = transform as RectTransform;
			Vector3 world;
			if (!IsInteractable() || rt == null || rt.rect.width <= 0f
				|| !RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, eventData.position, eventData.pressEventCamera, out world))
				return;
			value = (rt.InverseTransformPoint(world).x - rt.rect.xMin) / rt.rect.width;
		}

		protected virtual void Set(float input, bool sendCallback)
		{
			float newValue = Mathf.Clamp01(input);
			if (m_Value == newValue)
				return;
			m_Value = newValue;
			if (sendCallback)
				m_OnValueChanged.Invoke(newValue);
		}
	}
}
