// Stands in for the GoKit tween library (not in the tree): Go, which keeps the running tweens and steps them every frame.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tweens added here are stepped by a hidden object that Go makes on first use (kept across scene loads): in
/// Update with the scaled frame time, or with the unscaled time for TimeScaleIndependentUpdate; in LateUpdate
/// or FixedUpdate as their update type says.
/// </summary>
public class Go : MonoBehaviour
{
	static Go _instance;
	static readonly List<AbstractGoTween> _tweens = new List<AbstractGoTween>();

	static void ensureInstance()
	{
		if (_instance)
			return;
		var host = new GameObject("GoKit");
		host.hideFlags = HideFlags.HideAndDontSave;
		DontDestroyOnLoad(host);
		_instance = host.AddComponent<Go>();
	}

	#region Tweens

	/// <summary>Tweens the target from its current values to the config's and starts at once.</summary>
	public static GoTween to(object target, float duration, GoTweenConfig config)
	{
		var tween = new GoTween(target, duration, config);
		addTween(tween);
		return tween;
	}

	/// <summary>Tweens the target from the config's values to its current ones; it jumps to the config's values at once.</summary>
	public static GoTween from(object target, float duration, GoTweenConfig config)
	{
		var tween = new GoTween(target, duration, config, true);
		tween.setTime(0f);
		addTween(tween);
		return tween;
	}

	public static void addTween(AbstractGoTween tween)
	{
		if (tween == null || tween.state == GoTweenState.Destroyed || _tweens.Contains(tween))
			return;
		ensureInstance();
		_tweens.Add(tween);
	}

	internal static bool removeTween(AbstractGoTween tween)
	{
		return _tweens.Remove(tween);
	}

	/// <summary>Destroys every tween of that target (the same object, not an equal one).</summary>
	public static void killAllTweensWithTarget(object target)
	{
		foreach (var tween in _tweens.ToArray())
		{
			var goTween = tween as GoTween;
			if (goTween != null && ReferenceEquals(goTween.target, target))
				goTween.destroy();
		}
	}

	#endregion

	#region Frame loop

	void Update()
	{
		step(GoUpdateType.Update, GoUpdateType.TimeScaleIndependentUpdate);
	}

	void LateUpdate()
	{
		step(GoUpdateType.LateUpdate, GoUpdateType.LateUpdate);
	}

	void FixedUpdate()
	{
		step(GoUpdateType.FixedUpdate, GoUpdateType.FixedUpdate);
	}

	/// <summary>
	/// Steps the tweens of either update type, in the order they were added; tweens added meanwhile wait for the
	/// next frame.
	/// </summary>
	static void step(GoUpdateType updateType, GoUpdateType otherType)
	{
		foreach (var tween in _tweens.ToArray())
		{
			if (tween.updateType != updateType && tween.updateType != otherType)
				continue;
			if (!_tweens.Contains(tween))
				continue;
			float deltaTime = tween.updateType == GoUpdateType.TimeScaleIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime;
			if (tween.update(deltaTime))
				_tweens.Remove(tween);
		}
	}

	/// <summary>The end of the run (or a test's reset): the tweens go with the object that stepped them.</summary>
	void OnDestroy()
	{
		if (_instance != this && !ReferenceEquals(_instance, this))
			return;
		_tweens.Clear();
		_instance = null;
	}

	#endregion
}
