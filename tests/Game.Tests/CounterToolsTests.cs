/*
 * Drives CounterTools' counters on a freshly reset frame loop and checks what their callbacks
 * report as simulated time passes.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CounterToolsTests
{
	public CounterToolsTests()
	{
		FrameLoop.Reset();
	}

	[Fact]
	public void CountsUpOverTimeAfterTheDelay()
	{
		var values = new List<int>();
		bool started = false, completed = false;
		CounterTools.StartCountUpTime(0, 100, 1f, 0.5f, v => values.Add(v), () => started = true, () => completed = true);

		// Nothing has started at 0.4 s. At 1.0 s the last value is between 40 and 60. By 1.6 s the
		// count has completed on 100, and no value was lower than the one before.
		FrameLoop.Run(0.4f);
		Assert.False(started);
		FrameLoop.Run(0.6f);
		Assert.True(started);
		Assert.InRange(values[values.Count - 1], 40, 60);
		FrameLoop.Run(0.6f);
		Assert.True(completed);
		Assert.Equal(100, values[values.Count - 1]);
		for (int i = 1; i < values.Count; i++)
			Assert.True(values[i] >= values[i - 1]);
	}

	[Fact]
	public void KilledCountStopsAndReportsTheKill()
	{
		var values = new List<float>();
		bool? killed = null;
		var counter = CounterTools.StartFloatCountUp(10f, 0f, 5f, 0f, v => values.Add(v));
		counter.OnJobComplete += wasKilled => killed = wasKilled;
		// Pause stops new values and Continue resumes them. KillCoroutine reports true through
		// OnJobComplete and ends all further values, leaving the last above 0.
		FrameLoop.Run(0.5f);
		counter.Pause();
		int count = values.Count;
		FrameLoop.Run(0.5f);
		Assert.Equal(count, values.Count);
		counter.Continue();
		FrameLoop.Run(0.2f);
		Assert.True(values.Count > count);
		counter.KillCoroutine();
		Assert.True(killed);
		count = values.Count;
		FrameLoop.Run(2f);
		Assert.Equal(count, values.Count);
		Assert.True(values[values.Count - 1] > 0f);
	}
}
