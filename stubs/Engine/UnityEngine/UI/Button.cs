// Stand-in for the engine's UnityEngine.UI.Button: a click runs the onClick listeners.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		// Listeners added at run time are not copied with the object, as in the engine.
		[NonSerialized]
		ButtonClickedEvent m_onClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick
		{
			get { return m_onClick; }
			set { m_onClick = value; }
		}
	}
}
