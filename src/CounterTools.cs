/*
 * Animates a number from a start value to a target over real time and reports each step through
 * callbacks. Each public entry point builds one of two iterator bodies, for ints or floats, and
 * hands it to Coroutine.Create. The "time" variants first turn a duration into a speed in units
 * per second. Each body waits out the delay, calls onStart, then advances a counter by unscaled
 * frame time and lerps from the start by counter/totalTime. It calls onUpdate every frame and
 * onComplete at the end.
 */
using UnityEngine;

using System.Collections;

public static class CounterTools 
{
	public static Coroutine StartCountUp(int value, int target, float speed, float delay = 0f, System.Action<int> onUpdate = null, System.Action onStart = null, System.Action onComplete = null)
	{
		return Coroutine.Create(StartIntCountUpInternal(value, target, speed, delay, onUpdate, onStart, onComplete));
	}

	public static Coroutine StartFloatCountUp(float value, float target, float speed, float delay = 0f, System.Action<float> onUpdate = null, System.Action onStart = null, System.Action onComplete = null)
	{
		return Coroutine.Create(StartFloatCountInternal(value, target, speed, delay, onUpdate, onStart, onComplete));
	}
	
	public static Coroutine StartCountUpTime(int value, int target, float time, float delay = 0f, System.Action<int> onUpdate = null, System.Action onStart = null, System.Action onComplete = null)
	{
		// Example: 0 to 100 in 2 seconds gives speed 50, which the body turns back into totalTime
		// 100/50 = 2. With time 0 and a nonzero span, speed is infinite, totalTime becomes 0 and
		// the loop is skipped, so only onStart and onComplete fire.
		float speed = Mathf.Abs(target-value) / time;
		
		return Coroutine.Create(StartIntCountUpInternal(value, target, speed, delay, onUpdate, onStart, onComplete));
	}
	
	public static Coroutine StartFloatCountUpByTime(float value, float target, float time, float delay = 0f, System.Action<float> onUpdate = null, System.Action onStart = null, System.Action onComplete = null)
	{
		float speed = Mathf.Abs(target-value) / time;

		return Coroutine.Create(StartFloatCountInternal(value, target, speed, delay, onUpdate, onStart, onComplete));
	}
	
	static IEnumerator StartIntCountUpInternal(int value, int target, float speed, float delay = 0f, System.Action<int> onUpdate = null, System.Action onStart = null, System.Action onComplete = null)
	{
		// The delay is in scaled time, so Time.timeScale affects it, while the count below uses
		// unscaled time.
		yield return new WaitForSeconds(delay);
		
		if(onStart != null)
		{
			onStart();
		}
		
		// The start is kept separately because value is overwritten each frame, and the lerp must
		// run from a fixed origin.
		float startValue = value;
		// Speed must be positive. If value already equals target, totalTime is 0, no onUpdate
		// fires and onComplete runs at once.
		float totalTime = Mathf.Abs(target-value) / speed;
		float counter = 0f;
		
		while(counter < totalTime)
		{
			// Unscaled time keeps the count moving while timeScale is 0.
			counter += Time.unscaledDeltaTime;
			// Clamp01 makes an overshooting frame land exactly on target. Example: 0 to 10 over 1s
			// with counter 0.26 gives 2.6, which rounds to 3.
			value = Mathf.RoundToInt(Mathf.Lerp(startValue, target, Mathf.Clamp01(counter/totalTime)));
			
			if(onUpdate != null)
			{
				onUpdate(value);
			}
			
			// Rounding can reach the target before the time runs out. Example: 9.6 rounds to 10,
			// so the loop ends a frame early without yielding again.
			if(value == target) break;
			
			yield return null;
		}
		
		if(onComplete != null)
		{
			onComplete();
		}
	}
	
	static IEnumerator StartFloatCountInternal(float value, float target, float speed, float delay = 0f, System.Action<float> onUpdate = null, System.Action onStart = null, System.Action onComplete = null)
	{
		yield return new WaitForSeconds(delay);
		
		if(onStart != null)
		{
			onStart();
		}
		
		float startValue = value;
		float totalTime = Mathf.Abs(target-value) / speed;
		float counter = 0f;
		
		// The float loop ends only when counter reaches totalTime, and its last update equals
		// target because of the clamp.
		while(counter < totalTime)
		{
			counter += Time.unscaledDeltaTime;
			value = Mathf.Lerp(startValue, target, Mathf.Clamp01(counter/totalTime));
			
			if(onUpdate != null)
			{
				onUpdate(value);
			}
			
			yield return null;
		}
		
		if(onComplete != null)
		{
			onComplete();
		}
	}
}
