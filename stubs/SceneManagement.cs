// Stand-in for UnityEngine.SceneManagement: scenes are built by the host in its sceneLoaded handler.
using System;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single,
		Additive
	}

	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		static string activeScene = string.Empty;

		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		/// <summary>
		/// At the end of the current frame, or at once outside a frame.
		/// </summary>
		public static void LoadScene(string sceneName)
		{
			Engine.LoadScene(sceneName);
		}

		public static Scene GetActiveScene()
		{
			return new Scene { name = activeScene };
		}

		internal static void Loaded(string sceneName)
		{
			activeScene = sceneName;
			sceneLoaded?.Invoke(new Scene { name = sceneName }, LoadSceneMode.Single);
		}

		internal static void Reset()
		{
			activeScene = string.Empty;
			sceneLoaded = null;
		}
	}
}
