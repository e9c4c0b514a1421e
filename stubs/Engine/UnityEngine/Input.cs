// Stand-in for the engine's input (UnityEngine.Input, Touch, KeyCode...): there is no screen; the host's finger (Input.Press) is the one touch and mouse button 0,
// down from the next frame, and a key is down only for the frame the host presses it (EngineHost.PressKey).
namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27,
		Keypad5 = 261
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
	}

	public static class Input
	{
		static Touch[] s_touches = new Touch[0];
		static GameObject s_pressed;
		static Vector3 s_mouse;
		static Vector2 s_pressPosition;
		static int s_downFrame = -1;
		static bool s_dragging;

		public static Touch[] touches { get { return (Touch[])s_touches.Clone(); } }
		public static int touchCount { get { return s_touches.Length; } }

		// 호스트의 손가락: 객체를 누르고, 끌고, 뗀다 (stand-in only: the host's finger presses the object, is dragged and lifted; the
		// object's scripts get the pointer events, and the drag's go, as the event system sends them, each to the nearest object from
		// the pressed one up its parents that takes it: the drag begins on the first move, each move is a drag by its delta, and the
		// lift ends it; Input.touches and mouse button 0 hold the finger meanwhile, at (x, y) on the screen)
		public static void Press(GameObject target, float x, float y)
		{
			s_pressed = target;
			s_dragging = false;
			s_touches = new[] { new Touch { fingerId = 0, position = new Vector2(x, y) } };
			s_mouse = new Vector3(x, y, 0f);
			s_pressPosition = new Vector2(x, y);
			s_downFrame = EngineHost.s_frame + 1;
			foreach (EventSystems.IPointerDownHandler handler in Handlers<EventSystems.IPointerDownHandler>(false))
				handler.OnPointerDown(PointerEvent());
		}

		public static void Drag(float x, float y)
		{
			Vector2 position = new Vector2(x, y);
			s_touches = new[] { new Touch { fingerId = 0, position = position, deltaPosition = position - s_touches[0].position } };
			s_mouse = new Vector3(x, y, 0f);
			EventSystems.PointerEventData eventData = PointerEvent();
			eventData.delta = s_touches[0].deltaPosition;
			if (!s_dragging)
				foreach (EventSystems.IBeginDragHandler handler in Handlers<EventSystems.IBeginDragHandler>(true))
					handler.OnBeginDrag(eventData);
			s_dragging = true;
			foreach (EventSystems.IDragHandler handler in Handlers<EventSystems.IDragHandler>(true))
				handler.OnDrag(eventData);
		}

		public static void Release()
		{
			foreach (EventSystems.IPointerUpHandler handler in Handlers<EventSystems.IPointerUpHandler>(false))
				handler.OnPointerUp(PointerEvent());
			if (s_dragging)
				foreach (EventSystems.IEndDragHandler handler in Handlers<EventSystems.IEndDragHandler>(true))
					handler.OnEndDrag(PointerEvent());
			s_touches = new Touch[0];
			s_pressed = null;
		}

		// 눌린 객체의 것, 또는 (끌기) 그것부터 부모로 올라가며 처음 받는 객체의 것 (the pressed object's handlers; a drag's: the first object's, up the parents, that has one)
		static System.Collections.Generic.List<T> Handlers<T>(bool bUpParents)
		{
			System.Collections.Generic.List<T> list = new System.Collections.Generic.List<T>();
			for (Transform t = s_pressed.m_transform; t != null && list.Count == 0; t = bUpParents ? t.m_parent : null)
				foreach (Component c in t.m_gameObject.m_components)
					if (c is T && !c.m_destroyed)
						list.Add((T)(object)c);
			return list;
		}

		static EventSystems.PointerEventData PointerEvent()
		{
			return new EventSystems.PointerEventData(EventSystems.EventSystem.current) { position = s_touches[0].position, pressPosition = s_pressPosition };
		}

		// 마지막 손가락 자리 (where the finger last was)
		public static Vector3 mousePosition { get { return s_mouse; } }
		public static bool anyKeyDown { get { return EngineHost.KeyDown(null); } }

		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKey(KeyCode key) { return false; }
		public static bool GetKeyDown(KeyCode key) { return EngineHost.KeyDown(key); }
		public static bool GetMouseButton(int button) { return button == 0 && s_pressed != null; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_downFrame == EngineHost.s_frame; }
		public static float GetAxis(string axisName) { return 0f; }
	}

	public class TouchScreenKeyboard
	{
		public static bool hideInput { get; set; }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static float dpi { get { return 320f; } }
		public static int sleepTimeout { get; set; }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; } = 1;

		public static void SetQualityLevel(int index) { }
	}
}
