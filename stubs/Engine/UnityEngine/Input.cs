// Stand-in for the engine's input (UnityEngine.Input, Touch, KeyCode...): there is no screen, so nothing is touched, and a key is down only for the frame the host presses it (EngineHost.PressKey).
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

		public static Touch[] touches { get { return (Touch[])s_touches.Clone(); } }
		public static int touchCount { get { return s_touches.Length; } }

		// 호스트의 손가락: 객체를 누르고, 끌고, 뗀다 (stand-in only: the host's finger presses the object, is dragged and lifted; the
		// object's scripts get the pointer events and Input.touches holds the finger meanwhile)
		public static void Press(GameObject target, float x, float y)
		{
			s_pressed = target;
			s_touches = new[] { new Touch { fingerId = 0, position = new Vector2(x, y) } };
			foreach (EventSystems.IPointerDownHandler handler in Handlers<EventSystems.IPointerDownHandler>())
				handler.OnPointerDown(PointerEvent());
		}

		public static void Drag(float x, float y)
		{
			Vector2 position = new Vector2(x, y);
			s_touches = new[] { new Touch { fingerId = 0, position = position, deltaPosition = position - s_touches[0].position } };
		}

		public static void Release()
		{
			foreach (EventSystems.IPointerUpHandler handler in Handlers<EventSystems.IPointerUpHandler>())
				handler.OnPointerUp(PointerEvent());
			s_touches = new Touch[0];
			s_pressed = null;
		}

		static System.Collections.Generic.List<T> Handlers<T>()
		{
			System.Collections.Generic.List<T> list = new System.Collections.Generic.List<T>();
			foreach (Component c in s_pressed.m_components)
				if (c is T && !c.m_destroyed)
					list.Add((T)(object)c);
			return list;
		}

		static EventSystems.PointerEventData PointerEvent()
		{
			return new EventSystems.PointerEventData(EventSystems.EventSystem.current) { position = s_touches[0].position };
		}

		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static bool anyKeyDown { get { return EngineHost.KeyDown(null); } }

		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKey(KeyCode key) { return false; }
		public static bool GetKeyDown(KeyCode key) { return EngineHost.KeyDown(key); }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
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
