// Stand-in for the engine's UnityEngine.EventSystems.EventSystem: the current selection and the
// enabled event systems. Nothing is drawn, so a raycast hits nothing.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public class EventSystem : UIBehaviour
	{
		static readonly List<EventSystem> s_enabled = new List<EventSystem>();

		GameObject m_currentSelected;

		public int pixelDragThreshold = 10;

		// The first enabled event system; null while none is enabled.
		public static EventSystem current
		{
			get
			{
				s_enabled.RemoveAll(e => e == null);
				return s_enabled.Count > 0 ? s_enabled[0] : null;
			}
		}

		public GameObject currentSelectedGameObject
		{
			get { return m_currentSelected; }
		}

		internal void Select(GameObject selected)
		{
			m_currentSelected = selected;
		}

		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			raycastResults.Clear();
		}

		void OnEnable()
		{
			s_enabled.Add(this);
		}

		void OnDisable()
		{
			s_enabled.Remove(this);
		}
	}
}
