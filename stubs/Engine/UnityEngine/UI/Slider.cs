// Stand-in for the engine's UnityEngine.UI.Slider: the value stays between the limits of a blank
// slider, 0 and 1, and setting a new one fires onValueChanged.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float>
		{
		}

		float m_value;

		// Listeners added at run time are not copied with the object, as in the engine.
		[NonSerialized]
		public SliderEvent onValueChanged = new SliderEvent();

		public float value
		{
			get { return m_value; }
			set
			{
				float v = Mathf.Clamp01(value);
				if (m_value == v)
					return;
				m_value = v;
				onValueChanged.Invoke(v);
			}
		}
	}
}
