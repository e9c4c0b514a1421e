// Stand-in for the engine's clock (UnityEngine.Time): a fixed step per frame.
namespace UnityEngine
{
	public static class Time
	{
		static float s_time;
		static float s_deltaTime;
		static float s_unscaledDeltaTime;
		static float s_realtime;
		static float s_levelLoadTime;

		public static float time { get { return s_time; } }
		public static float deltaTime { get { return s_deltaTime; } }
		public static float unscaledDeltaTime { get { return s_unscaledDeltaTime; } }
		public static float realtimeSinceStartup { get { return s_realtime; } }
		public static float timeSinceLevelLoad { get { return s_time - s_levelLoadTime; } }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;

		// 한 프레임의 길이: targetFrameRate 를 따른다, 없으면 30
		internal static float FrameStep
		{
			get { return Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : 1f / 30f; }
		}

		internal static void Advance()
		{
			float step = FrameStep;
			s_deltaTime = step * timeScale;
			s_unscaledDeltaTime = step;
			s_time += s_deltaTime;
			// realtimeSinceStartup grows here by one frame step per Advance, unlike Unity, where
			// it follows the wall clock.
			s_realtime += step;
		}

		internal static void LevelLoaded() { s_levelLoadTime = s_time; }

		internal static void Reset()
		{
			s_time = 0f;
			s_deltaTime = 0f;
			s_unscaledDeltaTime = 0f;
			s_realtime = 0f;
			s_levelLoadTime = 0f;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}
}
