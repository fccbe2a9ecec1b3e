using System;
using System.IO;
using GooglePlayGames;
using Host;
using PetHotel.GameLogic.Player;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A test of the game as the start runs it, in a data folder of its own. At its end the player is shut down while the
/// scene stands, the scene goes, and the engine's and the SDK stand-ins' settings are as a new run finds them.
/// </summary>
public abstract class SceneTest : IDisposable
{
	protected readonly string folder = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));

	protected SceneTest()
	{
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", folder);
		// Offline and in English, whatever this machine's network and language.
		Application.systemLanguage = SystemLanguage.English;
		Application.internetReachability = NetworkReachability.NotReachable;
		FrameLoop.Reset();
	}

	public virtual void Dispose()
	{
		LocalPlayer.Instance.Shutdown();
		// A changed availability raises the SDK's event: set while the scene stands, whose end drops it.
		if (IronSource.RewardedVideoAvailable)
			IronSource.RewardedVideoAvailable = false;
		FrameLoop.Reset();
		IronSource.InterstitialAvailable = false;
		IronSource.WatchesVideoToEnd = true;
		PlayGamesPlatform.SignInSucceeds = false;
		Application.platform = RuntimePlatform.LinuxPlayer;
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", null);
		if (Directory.Exists(folder))
			Directory.Delete(folder, true);
	}

	/// <summary>A start, a new process: Random at the stand-in's seed, the first scene built and run for that long.</summary>
	protected static void Start(float seconds)
	{
		FrameLoop.Reset();
		UnityEngine.Random.InitState(0);
		FirstScene.Build();
		FrameLoop.Run(seconds);
	}

	/// <summary>The start up to the world: the splash screen's 3 s, then Play, run for that long.</summary>
	protected static void Play(float seconds)
	{
		Start(3.5f);
		Click("MenuManager/MainMenu/PlayButton", seconds);
	}

	protected static PointerInputModule Module { get { return UnityEngine.EventSystems.EventSystem.current.GetComponent<PointerInputModule>(); } }

	/// <summary>A click on the active object at that path, then a frame, or frames for that long.</summary>
	protected static void Click(string path, float seconds = 0f)
	{
		Click(GameObject.Find(path), seconds);
	}

	protected static void Click(GameObject target, float seconds = 0f)
	{
		Module.Click(target);
		FrameLoop.Run(seconds);
	}

	protected static string Text(string path)
	{
		return GameObject.Find(path).GetComponent<UnityEngine.UI.Text>().text;
	}
}
