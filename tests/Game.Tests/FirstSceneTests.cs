/*
 * Starts the first scene afresh for each test. It checks the handoff from splash to main menu and
 * the frames-per-second display.
 */
using elbeRo.UI.Menu;
using UnityEngine;
using Xunit;

/// <summary>
/// The jobs of the first scene as the start builds it.
/// </summary>
public class FirstSceneTests : SceneTest
{
	public FirstSceneTests()
	{
		Start(0f);
	}

	[Fact]
	public void SplashScreenGivesWayToTheMainMenuAfterItsDuration()
	{
		var splash = GameObject.Find("MenuManager/Splash");
		Assert.Same(splash.GetComponent<Menu>(), MenuManager.Instance.CurrentMenu);
		// A click does not cut the splash short: it still shows at 2.5 s and gives way by 3.5 s,
		// when its object is gone.
		splash.SendMessage("OnClick");
		FrameLoop.Run(2.5f);
		Assert.Equal("Splash", MenuManager.Instance.CurrentMenu.name);

		FrameLoop.Run(1f);
		Assert.Equal("MainMenu", MenuManager.Instance.CurrentMenu.name);
		Assert.True(MenuManager.Instance.CurrentMenu.IsActive);
		Assert.False(splash);
	}

	[Fact]
	public void PerformanceDisplayShowsFramesPerSecondUntilThePrefTurnsItOff()
	{
		var display = GameObject.Find("UI Root/PerformanceDisplay");
		FrameLoop.Run(1.1f);
		Assert.Equal("50/50", display.GetComponent<UILabel>().text);

		// Setting ShowFPS through PlayerPrefsManager hides or shows the display at once, without a
		// frame step.
		PlayerPrefsManager.SetInt("ShowFPS", 0);
		Assert.False(display.activeSelf);
		PlayerPrefsManager.SetInt("ShowFPS", 1);
		Assert.True(display.activeSelf);
	}
}
