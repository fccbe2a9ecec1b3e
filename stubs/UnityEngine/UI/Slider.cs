// Stands in for the Unity engine: uGUI's Slider, a value between 0 and 1 (a new Slider's range in Unity). Setting
// the value clamps it and, if it changed, calls onValueChanged with it. No handle is dragged.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Slider : Selectable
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
