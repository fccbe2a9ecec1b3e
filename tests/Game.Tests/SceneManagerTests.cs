/*
 * Checks that SceneManager loads one scene at a time, firing the start, finish and completion
 * callbacks in that order. The load keeps DontDestroyOnLoad objects and destroys all others;
 * afterwards LoadingProgress is back at 0.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SceneManagerTests
{
	public SceneManagerTests()
	{
		FrameLoop.Reset();
	}

	[Fact]
	public void LoadsOneSceneAtATimeWithItsEvents()
	{
		var calls = new List<string>();
		System.Action<string> started = name => calls.Add("start " + name);
		System.Action<string> finished = name => calls.Add("finish " + name);
		SceneManager.OnStartLoadLevel += started;
		SceneManager.OnFinishedLoadLevel += finished;
		var kept = new GameObject("Kept");
		Object.DontDestroyOnLoad(kept);
		var dropped = new GameObject("Dropped");
		try
		{
			SceneManager.LoadScene("Hotel", name => calls.Add("done " + name));
			// This request comes while Hotel is still loading, so it is ignored and its callback
			// never runs.
			SceneManager.LoadScene("Other", name => calls.Add("done " + name));
			Assert.True(SceneManager.IsCurrentlyLoading);
			FrameLoop.RunFrames(3);
		}
		finally
		{
			SceneManager.OnStartLoadLevel -= started;
			SceneManager.OnFinishedLoadLevel -= finished;
		}

		Assert.Equal(new[] { "start Hotel", "finish Hotel", "done Hotel" }, calls);
		Assert.False(SceneManager.IsCurrentlyLoading);
		Assert.Equal(0f, SceneManager.LoadingProgress);
		Assert.Equal("Hotel", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.True(kept);
		Assert.False(dropped);
	}
}
