// Stands in for the GoKit tween library (not in the tree): GoTweenConfig, the settings and properties a GoTween is built from.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A fluent list of settings for a tween: each call returns the config, so calls chain. By default a tween
/// runs once, forward, with no delay, linear easing, in Update.
/// </summary>
public class GoTweenConfig
{
	readonly List<AbstractTweenProperty> _tweenProperties = new List<AbstractTweenProperty>();

	internal List<AbstractTweenProperty> tweenProperties { get { return _tweenProperties; } }

	internal float delay;
	/// <summary>How many times the tween runs; -1 runs it until it is stopped.</summary>
	internal int iterations = 1;
	internal GoLoopType loopType = GoLoopType.RestartFromBeginning;
	internal GoUpdateType updateType = GoUpdateType.Update;
	internal GoEaseType easeType = GoEaseType.Linear;
	internal Action<AbstractGoTween> onCompleteHandler;

	#region Properties

	GoTweenConfig add(AbstractTweenProperty tweenProp)
	{
		_tweenProperties.Add(tweenProp);
		return this;
	}

	public GoTweenConfig position(Vector3 endValue, bool isRelative = false)
	{
		return add(new PositionTweenProperty(endValue, isRelative));
	}

	/// <summary>Moves along the path in world space.</summary>
	public GoTweenConfig positionPath(GoSpline path, bool isRelative = false)
	{
		return add(new PositionPathTweenProperty(path, isRelative));
	}

	public GoTweenConfig scale(Vector3 endValue, bool isRelative = false)
	{
		return add(new ScaleTweenProperty(endValue, isRelative));
	}

	public GoTweenConfig rotation(Quaternion endValue, bool isRelative = false)
	{
		return add(new RotationQuaternionTweenProperty(endValue, isRelative));
	}

	/// <summary>Local Euler angles.</summary>
	public GoTweenConfig localRotation(Vector3 endValue, bool isRelative = false)
	{
		return add(new EulerAnglesTweenProperty(endValue, isRelative, true));
	}

	public GoTweenConfig anchoredPosition(Vector2 endValue, bool isRelative = false)
	{
		return add(new AnchoredPositionTweenProperty(endValue, isRelative));
	}

	public GoTweenConfig shake(Vector3 shakeMagnitude, GoShakeType shakeType = GoShakeType.Position, int frameMod = 1, bool useLocalProperties = false)
	{
		return add(new ShakeTweenProperty(shakeMagnitude, shakeType, frameMod, useLocalProperties));
	}

	public GoTweenConfig floatProp(string propertyName, float endValue, bool isRelative = false)
	{
		return add(new FloatTweenProperty(propertyName, endValue, isRelative));
	}

	public GoTweenConfig colorProp(string propertyName, Color endValue, bool isRelative = false)
	{
		return add(new ColorTweenProperty(propertyName, endValue, isRelative));
	}

	#endregion

	#region Settings

	public GoTweenConfig setDelay(float seconds)
	{
		delay = seconds;
		return this;
	}

	/// <summary>-1 repeats forever; with PingPong every other run goes backwards.</summary>
	public GoTweenConfig setIterations(int iterations, GoLoopType loopType = GoLoopType.RestartFromBeginning)
	{
		this.iterations = iterations;
		this.loopType = loopType;
		return this;
	}

	public GoTweenConfig setUpdateType(GoUpdateType setUpdateType)
	{
		updateType = setUpdateType;
		return this;
	}

	public GoTweenConfig setEaseType(GoEaseType easeType)
	{
		this.easeType = easeType;
		return this;
	}

	public GoTweenConfig onComplete(Action<AbstractGoTween> onComplete)
	{
		onCompleteHandler = onComplete;
		return this;
	}

	#endregion
}
