// Stands in for the Unity engine: SceneManagement. There are no scene files; the host builds what a scene holds,
// and a load replaces the objects that were not kept with DontDestroyOnLoad by what SceneBuilder makes.
using System;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single = 0,
		Additive = 1
	}

	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		static Scene active = new Scene { name = "Main" };

		/// <summary>Set by the host: fills a scene with its objects when it is loaded.</summary>
		public static Action<string> SceneBuilder;

		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() { return active; }

		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			if (mode == LoadSceneMode.Single)
				FrameLoop.DestroyScene(false);
			active = new Scene { name = sceneName };
			SceneBuilder?.Invoke(sceneName);
			sceneLoaded?.Invoke(active, mode);
		}

		/// <summary>The load happens at the end of the next frame, as an AsyncOperation the caller can wait for.</summary>
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			var operation = new AsyncOperation();
			FrameLoop.AtEndOfFrame(() =>
			{
				LoadScene(sceneName, mode);
				operation.progress = 1f;
				operation.isDone = true;
			});
			return operation;
		}
	}
}
