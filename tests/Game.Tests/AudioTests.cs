/*
 * Starts the first scene afresh for each test and checks which clips play, and how loud, as frames
 * run. It looks at the audio sources under AudioManager.Instance. Playing gathers the sources
 * still playing. Music picks the single source with a given clip name, so a test fails if that
 * clip plays twice or not at all.
 */
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

/// <summary>
/// The sounds of the first scene and its buttons, through AudioManager and the AudioObjects of src/Resources.
/// </summary>
public class AudioTests : SceneTest
{
	public AudioTests()
	{
		Start(0f);
	}

	static AudioSource[] Playing()
	{
		return AudioManager.Instance.GetComponentsInChildren<AudioSource>().Where(s => s.isPlaying).ToArray();
	}

	static AudioSource Music(string name)
	{
		return Playing().Single(s => s.clip.name == name);
	}

	[Fact]
	public void TheMenusMusicCrossFadesWhenTheMainMenuComes()
	{
		FrameLoop.Run(1f);
		Assert.Equal(1f, Music("Splash").volume, 3);
		Assert.True(Music("Splash").loop);

		// At 3.5 s both tracks play, with volumes summing to about 1 and the splash partly faded.
		// Another 0.2 s lowers the splash and raises the main menu track.
		FrameLoop.Run(2.5f);
		float splash = Music("Splash").volume, mainMenu = Music("MainMenu").volume;
		Assert.InRange(splash, 0.1f, 0.9f);
		Assert.Equal(1f, splash + mainMenu, 1);
		FrameLoop.Run(0.2f);
		Assert.True(Music("Splash").volume < splash && Music("MainMenu").volume > mainMenu);

		// By 4.7 s only the main menu track is left, and it plays at full volume.
		FrameLoop.Run(1f);
		Assert.Equal(new[] { "MainMenu" }, Playing().Select(s => s.clip.name));
		Assert.Equal(1f, Music("MainMenu").volume, 3);
	}

	[Fact]
	public void AButtonsSoundPicksItsClipsAndEnds()
	{
		var button = Scene.Child(GameObject.Find("UI Root"), "Button");
		Scene.Add<UISound>(button, "audioObject", Resources.Load<AudioObject>("Audio/Sfx/ButtonClick"));
		string last = null;
		for (int i = 0; i < 4; i++)
		{
			// Each click adds a non-looping source as the last child of AudioManager. Its clip
			// differs from the one before, so one clip never plays twice in a row. The source's
			// object is destroyed on the next frame.
			button.SendMessage("OnClick");
			var source = AudioManager.Instance.GetComponentsInChildren<AudioSource>().Last();
			Assert.False(source.loop);
			Assert.NotEqual(last, source.clip.name);
			last = source.clip.name;
			FrameLoop.Step();
			Assert.False(source);
		}

		// The main menu music loops, and stopping it destroys its object on the next frame.
		FrameLoop.Run(10f);
		Assert.True(Music("MainMenu").loop);
		var music = Music("MainMenu").GetComponent<AudioObjectComponent>();
		music.Stop();
		FrameLoop.Step();
		Assert.False(music);
	}

	[Fact]
	public void ACategorysVolumeIsKeptAcrossARestartAndDuckingLowersIt()
	{
		AudioManager.SetVolume(AudioManager.musicCategoryId, 0.5f);
		FrameLoop.Run(1f);
		Assert.Equal(0.5f, Music("Splash").volume, 3);

		// Start builds the scene again, and the music volume of 0.5 set before it still holds.
		Start(0f);
		Assert.Equal(0.5f, AudioManager.GetVolume(AudioManager.musicCategoryId));
		FrameLoop.Run(1f);
		Assert.Equal(0.5f, Music("Splash").volume, 3);

		// Ducking music to 0.2 of its category volume of 0.5 gives 0.2 × 0.5 = 0.1, while the sfx
		// category stays at 1.
		AudioManager.Instance.DuckCategory(AudioManager.musicCategoryId, 0.2f);
		FrameLoop.Step();
		Assert.Equal(0.1f, Music("Splash").volume, 3);
		Assert.Equal(1f, AudioManager.GetVolume(AudioManager.sfxCategoryId));
	}
}
