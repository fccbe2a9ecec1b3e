/*
 * Allows one scene load at a time and runs it as a coroutine. The coroutine raises the start
 * event, prepares the object pool, waits for Unity's async load and raises the finished event. It
 * then unloads unused assets, clears the loading state and calls the caller's callback.
 */
using System;
using System.Collections;
using UnityEngine;

public class SceneManager : Singleton<SceneManager>
{
	public static event Action<string> OnStartLoadLevel;

	public static event Action<string> OnFinishedLoadLevel;

	public static AsyncOperation LoadOperation { get; private set; }

	public static float LoadingProgress
	{
		get
		{
			// Before an operation exists, and after one finishes, progress reads 0.
			if (LoadOperation == null)
				return 0f;

			return LoadOperation.progress;
		}
	}

	public static bool IsCurrentlyLoading { get; private set; }

	public static void LoadScene(string sceneName, Action<string> onCompleted = null, int emptyScene = 1, bool additive = false)
	{
		// A request made while a load is running is dropped, and its callback never fires.
		if (IsCurrentlyLoading)
		{
            Debug.LogWarning("Tried to load two scenes simultaneously. Second loading skipped.");
			return;
		}

		IsCurrentlyLoading = true;
		// Cleared here so LoadingProgress reads 0 until the coroutine starts the new operation.
		LoadOperation = null;

		// Create game scene loader
		Coroutine.Create(Instance.LoadSceneAsync(sceneName, onCompleted, emptyScene, additive), true, null);
	}

	private IEnumerator LoadSceneAsync(string sceneName, Action<string> onCompleted = null, int emptyScene = -1, bool additive = false)
	{
		if (OnStartLoadLevel != null)
			OnStartLoadLevel(sceneName);

		// Pre load actions
		GameObjectPool.PreSceneLoad();

		if (additive)
		{
			LoadOperation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName, UnityEngine.SceneManagement.LoadSceneMode.Additive);
		}
		else
		{
			LoadOperation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName);
		}

		// The coroutine resumes only once Unity reports the load as done.
		yield return LoadOperation;

		if (OnFinishedLoadLevel != null)
			OnFinishedLoadLevel(sceneName);

		// Post load actions
		Resources.UnloadUnusedAssets();

		// The state is cleared before onCompleted runs, so the callback can start another load.
		IsCurrentlyLoading = false;
		LoadOperation = null;

		if (onCompleted != null)
			onCompleted(sceneName);
	}
}
