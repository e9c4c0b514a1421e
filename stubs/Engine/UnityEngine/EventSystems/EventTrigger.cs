// Stand-in for the engine's UnityEngine.EventSystems.EventTrigger: entries that run their callback
// when the pointer event of their kind reaches the component.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
	public enum EventTriggerType
	{
		PointerDown,
		PointerClick,
		Drag
	}

	public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerClickHandler, IDragHandler
	{
		public class TriggerEvent : UnityEvent<BaseEventData>
		{
		}

		public class Entry
		{
			public EventTriggerType eventID = EventTriggerType.PointerClick;
			public TriggerEvent callback = new TriggerEvent();
		}

		// Entries added here are not copied with the object: their listeners would not be either.
		readonly List<Entry> m_triggers = new List<Entry>();

		public List<Entry> triggers
		{
			get { return m_triggers; }
		}

		void Execute(EventTriggerType id, BaseEventData eventData)
		{
			foreach (Entry entry in m_triggers.ToArray())
			{
				if (entry.eventID == id && entry.callback != null)
					entry.callback.Invoke(eventData);
			}
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			Execute(EventTriggerType.PointerDown, eventData);
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			Execute(EventTriggerType.PointerClick, eventData);
		}

		public void OnDrag(PointerEventData eventData)
		{
			Execute(EventTriggerType.Drag, eventData);
		}
	}
}
