using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A coroutine that runs on a hidden runner object instead of the caller's component, so it goes on when the
/// caller is disabled. It can be paused, continued and killed; OnJobComplete reports once whether it finished
/// or was killed. Like Unity's StartCoroutine, starting runs the routine up to its first yield at once.
/// </summary>
public class Coroutine
{
	/// <summary>
	/// The component the routines run on; made on first use and kept across scene loads.
	/// </summary>
	private sealed class Runner : MonoBehaviour
	{
	}

	private static Runner runner;

	/// <summary>
	/// Raised once when the routine ends; the argument is true when it was killed.
	/// </summary>
	public event Action<bool> OnJobComplete;

	private readonly IEnumerator routine;
	private UnityEngine.Coroutine handle;
	private bool running;
	private bool paused;
	private bool finished;

	private Coroutine(IEnumerator routine)
	{
		this.routine = routine;
	}

	public static Coroutine Create(IEnumerator routine, bool start = true, Action<bool> onComplete = null)
	{
		var coroutine = new Coroutine(routine);
		if (onComplete != null)
			coroutine.OnJobComplete += onComplete;
		if (start)
			coroutine.Start();
		return coroutine;
	}

	/// <summary>
	/// Calls action after the given game time.
	/// </summary>
	public static Coroutine WaitForSeconds(float seconds, Action action)
	{
		return Create(WaitForSecondsRoutine(seconds, action));
	}

	/// <summary>
	/// Calls action at the end of the current frame.
	/// </summary>
	public static Coroutine WaitForEndOfFrame(Action action)
	{
		return Create(WaitForEndOfFrameRoutine(action));
	}

	/// <summary>
	/// Calls action on the first frame the condition no longer holds.
	/// </summary>
	public static Coroutine WaitWhile(Func<bool> condition, Action action)
	{
		return Create(WaitWhileRoutine(condition, action));
	}

	public void Start()
	{
		if (running || finished)
			return;
		running = true;
		if (!runner)
		{
			var go = new GameObject("Coroutine Runner");
			go.hideFlags = HideFlags.HideAndDontSave;
			UnityEngine.Object.DontDestroyOnLoad(go);
			runner = go.AddComponent<Runner>();
		}
		var started = runner.StartCoroutine(Run());
		if (running)
			handle = started;
	}

	public void Pause()
	{
		paused = true;
	}

	public void Continue()
	{
		paused = false;
	}

	public void KillCoroutine()
	{
		if (finished)
			return;
		running = false;
		if (handle != null && runner)
			runner.StopCoroutine(handle);
		Finish(true);
	}

	private IEnumerator Run()
	{
		while (running)
		{
			if (paused)
			{
				yield return null;
				continue;
			}
			if (!routine.MoveNext())
				break;
			if (!running)
				yield break;
			yield return routine.Current;
		}
		Finish(false);
	}

	private void Finish(bool killed)
	{
		if (finished)
			return;
		finished = true;
		running = false;
		if (OnJobComplete != null)
			OnJobComplete(killed);
	}

	private static IEnumerator WaitForSecondsRoutine(float seconds, Action action)
	{
		yield return new UnityEngine.WaitForSeconds(seconds);
		action();
	}

	private static IEnumerator WaitForEndOfFrameRoutine(Action action)
	{
		yield return new UnityEngine.WaitForEndOfFrame();
		action();
	}

	private static IEnumerator WaitWhileRoutine(Func<bool> condition, Action action)
	{
		while (condition())
			yield return null;
		action();
	}
}
