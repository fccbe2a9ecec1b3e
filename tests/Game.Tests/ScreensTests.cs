using System;
using System.IO;
using elbeRo.UI.Menu;
using Host;
using PetHotel.Extensions;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.World.Buildings;
using PetHotel.UI.Dialogs;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The game's screens in the first scene as the start builds it, driven by clicks, drags and keys.
/// </summary>
public class ScreensTests : IDisposable
{
	readonly string folder = Path.Combine(Path.GetTempPath(), "screens-" + Guid.NewGuid().ToString("N"));

	public ScreensTests()
	{
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", folder);
		FrameLoop.Reset();
		FirstScene.Build();
		FrameLoop.Run(3.5f);
	}

	public void Dispose()
	{
		FrameLoop.Reset();
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", null);
		if (Directory.Exists(folder))
			Directory.Delete(folder, true);
	}

	static PointerInputModule Module { get { return UnityEngine.EventSystems.EventSystem.current.GetComponent<PointerInputModule>(); } }

	static void Click(string path)
	{
		Module.Click(GameObject.Find(path));
		FrameLoop.Step();
	}

	/// <summary>Play on the main menu: the HUD comes under the shutter and the player loads.</summary>
	static void Play()
	{
		Click("MenuManager/MainMenu/PlayButton");
		FrameLoop.Run(3f);
	}

	static string Text(string path)
	{
		return GameObject.Find(path).GetComponent<Text>().text;
	}

	[Fact]
	public void OptionsSliderSetsTheMusicVolumeAndCloseHidesTheDialog()
	{
		Click("MenuManager/MainMenu/OptionsButton");
		Assert.True(UIOptionsDialog.Instance.IsActive);
		Assert.Equal(1f, GameObject.Find("MenuManager/OptionsDialog/MusicSlider").GetComponent<Slider>().value);

		// The pointer goes down in the slider's middle.
		Click("MenuManager/OptionsDialog/MusicSlider");
		Assert.Equal(0.5f, AudioManager.GetVolume(AudioManager.musicCategoryId), 3);
		Assert.Equal(1f, AudioManager.GetVolume(AudioManager.sfxCategoryId), 3);

		Click("MenuManager/OptionsDialog/CloseButton");
		FrameLoop.Run(1f);
		Assert.False(UIOptionsDialog.Instance.IsActive);
		Assert.True(MenuManager.Instance.CurrentMenu.IsActive);
	}

	[Fact]
	public void MessageBoxButtonsHideItAndRunTheirCallback()
	{
		string pressed = null;
		UIMessageBoxDialog.Instance.Show("MessageBox.Headline.Review", "MessageBox.Text.Review",
			new UIMessageBoxDialog.ButtonCallback("MessageBox.No", () => pressed = "No"),
			new UIMessageBoxDialog.ButtonCallback("MessageBox.Yes", () => pressed = "Yes"));
		FrameLoop.Step();
		var layout = GameObject.Find("MenuManager/MessageBoxDialog/ButtonLayoutGroup").transform;
		Assert.Equal(Localizer.Get("MessageBox.Headline.Review"), Text("MenuManager/MessageBoxDialog/HeadlineText"));
		Assert.Equal(new[] { Localizer.Get("MessageBox.No"), Localizer.Get("MessageBox.Yes") },
			new[] { layout.GetChild(0).GetComponentInChildren<Text>().text, layout.GetChild(1).GetComponentInChildren<Text>().text });

		Assert.NotNull(Module.Click(layout.GetChild(1).gameObject));
		FrameLoop.Run(0.5f);
		Assert.Equal("Yes", pressed);
		Assert.False(UIMessageBoxDialog.Instance.IsActive);
	}

	[Fact]
	public void EscapeOnTheYesNoDialogDeclines()
	{
		bool? accepted = null;
		UIMessageBoxYesNoDialog.Instance.Show("NoConnection.TitleIAP", "NoConnection.Message",
			UIMessageBoxYesNoDialog.MessageBoxButtons.Yes | UIMessageBoxYesNoDialog.MessageBoxButtons.No, () => accepted = true, () => accepted = false);
		FrameLoop.Step();
		Assert.True(GameObject.Find("MenuManager/MessageBoxYesNoDialog/DeclineButton").activeSelf);

		UnityEngine.Input.TapKey(KeyCode.Escape);
		FrameLoop.Run(0.5f);
		Assert.Equal(false, accepted);
		Assert.False(UIMessageBoxYesNoDialog.Instance.IsActive);
	}

	[Fact]
	public void ProgressDialogFillsItsBarEachFrameAndOnlyItsBackButtonCloses()
	{
		float progress = 0.25f;
		bool back = false;
		UIProgressDialog.Instance.Show(null, () => progress, false, true, () => back = true);
		FrameLoop.Step();
		var bar = GameObject.Find("MenuManager/ProgressDialog/ProgressBar").GetComponent<Image>();
		Assert.Equal(0.25f, bar.fillAmount);
		progress = 0.75f;
		FrameLoop.Step();
		Assert.Equal(0.75f, bar.fillAmount);

		UnityEngine.Input.TapKey(KeyCode.Escape);
		FrameLoop.Run(0.5f);
		Assert.True(UIProgressDialog.Instance.IsActive);

		Click("MenuManager/ProgressDialog/CloseButton");
		FrameLoop.Run(0.5f);
		Assert.True(back);
		Assert.False(UIProgressDialog.Instance.IsActive);
	}

	[Fact]
	public void AFlickSpinsTheWheelUntilItStopsAndTheRewardShowsItsPrize()
	{
		UIDailySpinDialog.Instance.Show();
		FrameLoop.Step();
		var wheel = GameObject.Find("MenuManager/DailySpinDialog/Wheel").transform;
		var slices = wheel.GetComponentsInChildren<UISpinningWheelItem>();
		Assert.Equal(6, slices.Length);

		// Dragged from one slice over the next in five frames: faster than a turn a second.
		Module.Drag(slices[0].gameObject, slices[1].gameObject);
		FrameLoop.Run(1f);
		var body = wheel.GetComponent<Rigidbody2D>();
		Assert.False(body.isKinematic);
		Assert.True(Mathf.Abs(body.angularVelocity) > 1f);

		FrameLoop.Run(10f);
		Assert.True(body.isKinematic);
		Assert.False(UIDailySpinDialog.Instance.IsActive);
		Assert.True(UIRewardDialog.Instance.IsActive);
		int prize = Mathf.RoundToInt(wheel.eulerAngles.z * slices.Length / 360f) % slices.Length;
		Assert.Equal(Localizer.Get(slices[prize].Item.Name), Text("MenuManager/RewardDialog/NameText"));
	}

	[Fact]
	public void PlayShowsTheHUDWithThePlayersDayAndCountedCreditsAndHomeGoesBack()
	{
		Play();
		Assert.Equal("HUD", MenuManager.Instance.CurrentMenu.name);
		Assert.Equal("1", Text("MenuManager/HUD/DaysText"));
		int credits = LocalPlayer.Instance.Record.Credits;
		Assert.Equal(credits.ToCredits(), Text("MenuManager/HUD/CreditsText"));

		LocalPlayer.Instance.AddCredits(250);
		FrameLoop.Run(1f);
		Assert.NotEqual((credits + 250).ToCredits(), Text("MenuManager/HUD/CreditsText"));
		FrameLoop.Run(1.1f);
		Assert.Equal((credits + 250).ToCredits(), Text("MenuManager/HUD/CreditsText"));

		Click("MenuManager/HUD/HomeButton");
		FrameLoop.Run(3f);
		Assert.Equal("MainMenu", MenuManager.Instance.CurrentMenu.name);
		Assert.False(LocalPlayer.Instance.IsInitialized);
	}

	[Fact]
	public void CycleDayCoversTheHotelWithTheDayUntilTheNextBegins()
	{
		Play();
		Click("MenuManager/HUD/CycleDayButton");
		FrameLoop.Run(0.5f);
		Assert.True(UIDayCycleDialog.Instance.IsActive);
		Assert.Equal("Day 1", Text("MenuManager/DayCycleDialog/DayText"));

		FrameLoop.Run(3f);
		Assert.False(UIDayCycleDialog.Instance.IsActive);
		Assert.Equal("2", Text("MenuManager/HUD/DaysText"));
	}

	[Fact]
	public void AcceptingTheMissionOfTheNewDayBringsTheGuest()
	{
		Play();
		Click("MenuManager/HUD/CycleDayButton");
		FrameLoop.Run(5f);
		Assert.True(UIMissionStartDialog.Instance.IsActive);
		Assert.NotEqual(string.Empty, Text("MenuManager/MissionStartDialog/BriefingTextLabel"));

		Click("MenuManager/MissionStartDialog/AcceptButton");
		FrameLoop.Run(1f);
		Assert.False(UIMissionStartDialog.Instance.IsActive);
		var mission = LocalPlayer.Instance.Record.Missions.FindFirst(m => true);
		Assert.True(mission && !mission.Enclosure.IsEmpty);
	}

	[Fact]
	public void UnlockingABuildingTakesItsCostOnlyWhenThePlayerHasIt()
	{
		Play();
		BuildingController cats;
		Assert.True(BuildingManager.TryGetBuilding(AnimalType.Cat, out cats));
		Program.Tap("World/CatHouse/Enclosure1");
		Assert.True(UIUnlockBuildingDialog.Instance.IsActive);
		int cost = cats.Record.Settings.UnlockCosts;
		Assert.Equal(cost.ToCredits(), Text("MenuManager/UnlockBuildingDialog/SoftCurrencyText"));
		Assert.Equal("DisabledBackground", GameObject.Find("MenuManager/UnlockBuildingDialog/UnlockButton").GetComponent<Image>().sprite.name);

		Click("MenuManager/UnlockBuildingDialog/UnlockButton");
		Assert.True(UIUnlockBuildingDialog.Instance.IsActive);
		Assert.False(cats.Record.IsUnlocked);

		LocalPlayer.Instance.AddCredits(cost);
		Click("MenuManager/UnlockBuildingDialog/UnlockButton");
		FrameLoop.Run(1f);
		Assert.False(UIUnlockBuildingDialog.Instance.IsActive);
		Assert.True(cats.Record.IsUnlocked);
		Assert.Equal(0, LocalPlayer.Instance.Record.Credits);
	}
}
