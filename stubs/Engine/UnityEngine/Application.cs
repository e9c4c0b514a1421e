// Stand-in for the engine's application object (UnityEngine.Application).
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		Android = 11,
		LinuxPlayer = 13
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public static class Application
	{
		/// <summary>The folder for saved data; the start sets it.</summary>
		public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "GameData");

		public static int targetFrameRate { get; set; } = -1;
		public static string bundleIdentifier { get; set; } = "";
		/// <summary>
		/// Always LinuxPlayer here; Unity reports the real platform.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

		public static void Quit() { EngineHost.s_quit = true; }

		/// <summary>
		/// Only logs the URL; Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}
}
