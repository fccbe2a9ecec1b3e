/*
 * Checks that Threading runs an action queued from a worker thread on the test thread at the next
 * frame step. Delayed actions run once their time has passed. A second action queued under the
 * same name does not run, while the first one's run is pushed out to about one second.
 */
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using Xunit;

public class ThreadingTests
{
	public ThreadingTests()
	{
		FrameLoop.Reset();
	}

	[Fact]
	public void RunsQueuedActionsOnTheMainThreadInUpdate()
	{
		var ran = new List<string>();
		int mainThread = Thread.CurrentThread.ManagedThreadId;
		int ranOn = -1;
		Assert.NotNull(Threading.Instance);

		var worker = new Thread(() => Threading.QueueOnMainThread(() =>
		{
			ranOn = Thread.CurrentThread.ManagedThreadId;
			ran.Add("now");
		}));
		worker.Start();
		// The join makes sure the worker has queued its action before any step runs.
		worker.Join();
		Threading.QueueOnMainThread(() => ran.Add("later"), 0.5f);
		Threading.QueueOnMainThread(() => ran.Add("named"), 0.2f, "save");
		Threading.QueueOnMainThread(() => ran.Add("named again"), 1f, "save");
		// Nothing runs at queue time. Actions run only when the loop updates.
		Assert.Empty(ran);

		FrameLoop.Step();
		Assert.Equal(new[] { "now" }, ran);
		Assert.Equal(mainThread, ranOn);

		FrameLoop.Run(0.6f);
		Assert.Equal(new[] { "now", "later" }, ran);
		FrameLoop.Run(0.5f);
		// At about 1.1 s, named has run and named again has not.
		Assert.Equal(new[] { "now", "later", "named" }, ran);
	}
}
