// Stand-in for the engine's UnityEngine.EventSystems event data: what a pointer event carries.
namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
		EventSystem m_eventSystem;

		public BaseEventData(EventSystem eventSystem)
		{
			m_eventSystem = eventSystem;
		}

		public GameObject selectedObject
		{
			get { return m_eventSystem != null ? m_eventSystem.currentSelectedGameObject : null; }
		}
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton
		{
			/// <summary>
			/// Only Left exists; Unity also has Right and Middle.
			/// </summary>
			Left
		}

		public Vector2 position;
		public Vector2 pressPosition;
		public Vector2 delta;
		public int pointerId;
		public InputButton button;

		public PointerEventData(EventSystem eventSystem) : base(eventSystem)
		{
		}
	}

	public struct RaycastResult
	{
		public GameObject gameObject;
	}
}
