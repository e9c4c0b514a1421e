// Stand-in for the engine's log (UnityEngine.Debug): written to standard output.
using System;

namespace UnityEngine
{
	public class Logger
	{
		public bool logEnabled { get; set; } = true;
	}

	public static class Debug
	{
		static readonly Logger s_logger = new Logger();

		public static Logger logger { get { return s_logger; } }

		static void Write(string prefix, object message)
		{
			if (s_logger.logEnabled)
				Console.Out.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
		}

		public static void Log(object message) { Write("", message); }
		public static void Log(object message, Object context) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogError(object message, Object context) { Write("Error: ", message); }

		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }

		// 엔진이 잡은 스크립트 예외: 로그가 꺼져 있어도 남긴다 (exceptions the engine catches are always shown)
		internal static void Exception(System.Exception exception)
		{
			Console.Out.WriteLine("Exception: " + exception);
		}
	}
}
