// Stands in for the GoKit tween library (not in the tree): AbstractGoTween, the timing of a tween (delay, direction, iterations, state, handlers).
using System;

/// <summary>
/// The clock of a tween. totalElapsedTime runs from 0 to totalDuration (duration times iterations) when it
/// plays forward and back to 0 when it plays reversed; the delay is waited before time starts to move. A
/// forward play completes at totalDuration, a reversed one at 0: the state becomes Complete, the complete
/// handler is called and, with autoRemoveOnComplete, Go drops the tween. goTo moves the clock and sets the
/// target without playing. Each run is one iteration; with PingPong every other one plays backwards.
/// </summary>
public abstract class AbstractGoTween
{
	const float TimeEpsilon = 1e-5f;

	readonly float _duration;
	readonly float _delay;
	readonly int _iterations;
	readonly GoLoopType _loopType;
	readonly GoUpdateType _updateType;

	GoTweenState _state = GoTweenState.Running;
	float _elapsedDelay;
	float _totalElapsedTime;
	bool _isReversed;
	/// <summary>Set when the tween is started; the iteration-start handler is called once the delay has passed.</summary>
	bool _iterationStartPending = true;
	bool _autoRemoveOnComplete = true;

	Action<AbstractGoTween> _onIterationStart;
	Action<AbstractGoTween> _onComplete;

	internal AbstractGoTween(float duration, GoTweenConfig config)
	{
		_duration = duration;
		_delay = config.delay;
		_iterations = config.iterations;
		_loopType = config.loopType;
		_updateType = config.updateType;
		_onComplete = config.onCompleteHandler;
	}

	#region State

	public GoTweenState state { get { return _state; } }

	/// <summary>duration times iterations; infinite when the tween repeats forever.</summary>
	public float totalDuration { get { return _iterations < 0 ? float.PositiveInfinity : _duration * _iterations; } }

	public float totalElapsedTime { get { return _totalElapsedTime; } }

	public bool isReversed { get { return _isReversed; } }

	/// <summary>True by default: Go drops the tween when it completes. Set it to false to replay the tween.</summary>
	public bool autoRemoveOnComplete
	{
		get { return _autoRemoveOnComplete; }
		set { _autoRemoveOnComplete = value; }
	}

	internal GoUpdateType updateType { get { return _updateType; } }

	/// <summary>Where the current iteration stands, 0 at its start and 1 at its end (PingPong's backward runs count down).</summary>
	internal float normalizedIterationTime
	{
		get
		{
			if (_duration <= 0f)
				return _isReversed ? 0f : 1f;
			int index = iterationIndex(_totalElapsedTime);
			float local = Math.Min(Math.Max(_totalElapsedTime - index * _duration, 0f), _duration) / _duration;
			return _loopType == GoLoopType.PingPong && index % 2 == 1 ? 1f - local : local;
		}
	}

	int iterationIndex(float time)
	{
		if (_duration <= 0f)
			return 0;
		int index = (int)Math.Floor(time / _duration);
		if (_iterations > 0 && index > _iterations - 1)
			index = _iterations - 1;
		return index < 0 ? 0 : index;
	}

	bool isAtEnd
	{
		get { return _isReversed ? _totalElapsedTime <= 0f : _totalElapsedTime >= totalDuration; }
	}

	/// <summary>At the start of a run in the current direction.</summary>
	bool isAtStart
	{
		get { return _isReversed ? _totalElapsedTime >= totalDuration : _totalElapsedTime <= 0f; }
	}

	#endregion

	#region Handlers

	public void setOnCompleteHandler(Action<AbstractGoTween> onComplete)
	{
		_onComplete = onComplete;
	}

	/// <summary>Called when the tween starts to move (after its delay) and at the start of every further iteration.</summary>
	public void setonIterationStartHandler(Action<AbstractGoTween> onIterationStart)
	{
		_onIterationStart = onIterationStart;
	}

	#endregion

	#region Control

	/// <summary>Runs from where it stands, in the current direction. A tween that completed plays again.</summary>
	public void play()
	{
		if (_state == GoTweenState.Destroyed || _state == GoTweenState.Running)
			return;
		if (_state == GoTweenState.Complete || isAtStart)
			_iterationStartPending = true;
		_state = GoTweenState.Running;
	}

	public void pause()
	{
		if (_state != GoTweenState.Destroyed)
			_state = GoTweenState.Paused;
	}

	public void playForward()
	{
		_isReversed = false;
		play();
	}

	public void playBackwards()
	{
		_isReversed = true;
		play();
	}

	/// <summary>Flips the direction the tween plays in; a running tween turns round where it stands.</summary>
	public void reverse()
	{
		_isReversed = !_isReversed;
	}

	/// <summary>Back to the start of the current direction and playing; with skipDelay false the delay is waited again.</summary>
	public void restart(bool skipDelay = true)
	{
		if (_state == GoTweenState.Destroyed)
			return;
		_elapsedDelay = skipDelay ? _delay : 0f;
		setTime(_isReversed && _iterations >= 0 ? totalDuration : 0f);
		_state = GoTweenState.Running;
		_iterationStartPending = true;
	}

	/// <summary>
	/// Moves to the time (clamped to 0..totalDuration) and sets the target there, without changing the state or
	/// calling handlers. With skipDelay false the delay is waited again when the tween next plays.
	/// </summary>
	public void goTo(float time, bool skipDelay = true)
	{
		if (_state == GoTweenState.Destroyed)
			return;
		_elapsedDelay = skipDelay ? _delay : 0f;
		setTime(time);
	}

	/// <summary>goTo, then plays from there in the current direction; the iteration-start handler is called again.</summary>
	public void goToAndPlay(float time, bool skipDelay = true)
	{
		if (_state == GoTweenState.Destroyed)
			return;
		goTo(time, skipDelay);
		_state = GoTweenState.Running;
		_iterationStartPending = true;
	}

	/// <summary>Stops the tween for good and takes it off Go's list; the target stays where it is.</summary>
	public void destroy()
	{
		if (_state == GoTweenState.Destroyed)
			return;
		_state = GoTweenState.Destroyed;
		Go.removeTween(this);
	}

	#endregion

	#region Stepping

	/// <summary>Sets the clock and the target, nothing else.</summary>
	internal void setTime(float time)
	{
		if (float.IsNaN(time) || time < 0f)
			time = 0f;
		if (time > totalDuration)
			time = totalDuration;
		_totalElapsedTime = time;
		apply();
	}

	/// <summary>One step of the frame loop; true when Go should take the tween off its list.</summary>
	internal bool update(float deltaTime)
	{
		if (_state == GoTweenState.Destroyed)
			return true;
		if (!isValid())
		{
			// The target was destroyed: the tween stops with it.
			_state = GoTweenState.Destroyed;
			return true;
		}
		if (_state != GoTweenState.Running)
			return false;

		if (_elapsedDelay < _delay)
		{
			_elapsedDelay += deltaTime;
			if (_elapsedDelay < _delay - TimeEpsilon)
				return false;
			deltaTime = Math.Max(_elapsedDelay - _delay, 0f);
			_elapsedDelay = _delay;
		}

		if (_iterationStartPending)
		{
			_iterationStartPending = false;
			if (_onIterationStart != null)
				_onIterationStart(this);
			if (_state != GoTweenState.Running)
				return _state == GoTweenState.Destroyed;
		}

		int iterationBefore = iterationIndex(_totalElapsedTime);
		float time = _totalElapsedTime + (_isReversed ? -deltaTime : deltaTime);
		// Summed frame times fall a rounding error short: a 0.2 s tween ends on its tenth 0.02 s frame.
		if (Math.Abs(time - totalDuration) < TimeEpsilon)
			time = totalDuration;
		else if (Math.Abs(time) < TimeEpsilon)
			time = 0f;
		setTime(time);

		if (isAtEnd)
		{
			finish();
			return _state == GoTweenState.Destroyed || (_state == GoTweenState.Complete && _autoRemoveOnComplete);
		}

		if (iterationIndex(_totalElapsedTime) != iterationBefore && _onIterationStart != null)
			_onIterationStart(this);
		return _state == GoTweenState.Destroyed;
	}

	void finish()
	{
		_state = GoTweenState.Complete;
		if (_onComplete != null)
			_onComplete(this);
	}

	/// <summary>False once the target is gone (a destroyed Unity object).</summary>
	internal abstract bool isValid();

	/// <summary>Sets the target to the value at the current time.</summary>
	internal abstract void apply();

	#endregion
}
