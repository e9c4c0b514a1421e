// Stand-in for the engine's UnityEngine.UI.ToggleGroup: at most one of its toggles is on.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class ToggleGroup : UIBehaviour
	{
		// The active toggles of the group; each joins when it is enabled.
		readonly List<Toggle> m_toggles = new List<Toggle>();

		public bool allowSwitchOff;

		internal void Register(Toggle toggle)
		{
			if (!m_toggles.Contains(toggle))
				m_toggles.Add(toggle);
		}

		internal void Unregister(Toggle toggle)
		{
			m_toggles.Remove(toggle);
		}

		internal bool AnyOtherOn(Toggle toggle)
		{
			foreach (Toggle other in m_toggles)
			{
				if (other != toggle && other.isOn)
					return true;
			}
			return false;
		}

		internal void TurnOthersOff(Toggle toggle)
		{
			bool allow = allowSwitchOff;
			allowSwitchOff = true;
			foreach (Toggle other in m_toggles.ToArray())
			{
				if (other != toggle)
					other.isOn = false;
			}
			allowSwitchOff = allow;
		}

		public void SetAllTogglesOff()
		{
			bool allow = allowSwitchOff;
			allowSwitchOff = true;
			foreach (Toggle toggle in m_toggles.ToArray())
				toggle.isOn = false;
			allowSwitchOff = allow;
		}
	}
}
