// Stand-in for the engine's UnityEngine.UI.Toggle: setting isOn to a new value fires onValueChanged,
// and turning on a toggle of a group turns the group's others off; turning off the last one on of a
// group that may not be all off leaves it on and fires onValueChanged(true). A toggle counts in its
// group while it is active and enabled.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		bool m_isOn;
		ToggleGroup m_group;

		// Listeners added at run time are not copied with the object, as in the engine.
		[NonSerialized]
		public ToggleEvent onValueChanged = new ToggleEvent();

		public ToggleGroup group
		{
			get { return m_group; }
			set
			{
				if (m_group != null)
					m_group.Unregister(this);
				m_group = value;
				if (IsActive())
					JoinGroup();
			}
		}

		public bool isOn
		{
			get { return m_isOn; }
			set
			{
				if (m_isOn == value)
					return;
				m_isOn = value;
				// The last toggle on in a group that may not be all off stays on, and still tells its listeners (on).
				if (m_group != null && IsActive() && (m_isOn || (!m_group.allowSwitchOff && !m_group.AnyOtherOn(this))))
				{
					m_isOn = true;
					m_group.TurnOthersOff(this);
				}
				onValueChanged.Invoke(m_isOn);
			}
		}

		void JoinGroup()
		{
			if (m_group == null)
				return;
			m_group.Register(this);
			if (m_isOn)
				m_group.TurnOthersOff(this);
		}

		void OnEnable()
		{
			JoinGroup();
		}

		void OnDisable()
		{
			if (m_group != null)
				m_group.Unregister(this);
		}
	}
}
