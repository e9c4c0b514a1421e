// Stand-in for the engine's scene manager (UnityEngine.SceneManagement): scenes are built by EngineHost's registered builders.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single,
		Additive
	}

	internal sealed class SceneData
	{
		internal string m_name;
		internal int m_handle;
		internal int m_buildIndex;
		internal bool m_loaded;
	}

	public struct Scene
	{
		internal readonly SceneData m_data;

		internal Scene(SceneData data) { m_data = data; }

		public string name { get { return m_data == null ? null : m_data.m_name; } }
		public int buildIndex { get { return m_data == null ? -1 : m_data.m_buildIndex; } }
		public bool isLoaded { get { return m_data != null && m_data.m_loaded; } }
	}

	public static class SceneManager
	{
		public static int sceneCount { get { return EngineHost.LoadedScenes.Count; } }

		public static Scene GetActiveScene() { return new Scene(EngineHost.ActiveSceneData); }

		public static Scene GetSceneAt(int index) { return new Scene(EngineHost.LoadedScenes[index]); }

		public static Scene GetSceneByName(string name)
		{
			foreach (SceneData data in EngineHost.LoadedScenes)
				if (data.m_name == name)
					return new Scene(data);
			return new Scene(null);
		}

		public static bool SetActiveScene(Scene scene)
		{
			if (!scene.isLoaded)
				return false;
			EngineHost.ActiveSceneData = scene.m_data;
			return true;
		}

		public static void LoadScene(string sceneName) { EngineHost.LoadScene(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { EngineHost.LoadScene(sceneName, mode); }
		public static void LoadScene(int sceneBuildIndex) { EngineHost.LoadScene(EngineHost.SceneNameAt(sceneBuildIndex), LoadSceneMode.Single); }

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return EngineHost.LoadScene(sceneName, mode); }

		public static bool UnloadScene(string sceneName)
		{
			Scene scene = GetSceneByName(sceneName);
			if (!scene.isLoaded)
				return false;
			EngineHost.UnloadScene(scene.m_data);
			return true;
		}
	}
}
