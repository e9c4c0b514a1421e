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
		public static Touch[] touches { get { return new Touch[0]; } }
		public static int touchCount { get { return 0; } }
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static bool anyKeyDown { get { return false; } }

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
