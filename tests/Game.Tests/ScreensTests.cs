using System;
using System.IO;
using System.Linq;
using elbeRo.UI.Menu;
using Host;
using PetHotel.Extensions;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.Minigames;
using PetHotel.GameLogic.Quests;
using PetHotel.GameLogic.World;
using PetHotel.GameLogic.World.Buildings;
using PetHotel.UI;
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
		IronSource.RewardedVideoAvailable = false;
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

	static EnclosureController Pen()
	{
		BuildingController hamsters;
		BuildingManager.TryGetBuilding(AnimalType.Hamster, out hamsters);
		return hamsters.Record.FindFirst((EnclosureRecord e) => e.Settings.Id == "Hamster.Enclosure1").Controller;
	}

	/// <summary>The tutorial's first guest accepted and its pen opened: the enclosure menu.</summary>
	static void OpenThePen(bool dirty = false)
	{
		Play();
		Click("MenuManager/MissionStartDialog/AcceptButton");
		FrameLoop.Run(2f);
		Pen().Record.IsDirty = dirty;
		Program.Tap("World/HamsterHouse/Enclosure1");
		FrameLoop.Run(2f);
	}

	/// <summary>The tutorial: the first guest fed and watered in its pen, then back to the hotel.</summary>
	static void FinishTheTutorial()
	{
		OpenThePen();
		LookAfterTheGuest(false);
		Click("MenuManager/TutorialMessage/Background");
	}

	/// <summary>In the open pen: food, water and, if asked, the cleaning tool; then back to the hotel.</summary>
	static void LookAfterTheGuest(bool clean)
	{
		Drag(Tools + "FoodDragDrop", "World/HamsterHouse/Enclosure1/FoodBowl");
		Drag(Tools + "WaterDragDrop", "World/HamsterHouse/Enclosure1/WaterBowl");
		if (clean)
			Drag(Tools + "CleanDragDrop", "World/HamsterHouse/Enclosure1/Dirt");
		Click("MenuManager/MinigameEnclosure/BackButton");
		FrameLoop.Run(2f);
	}

	/// <summary>A drag with the left button held, over the seconds given.</summary>
	static void Drag(string from, string to, float seconds = 0.1f)
	{
		UnityEngine.Input.PressKey(KeyCode.Mouse0);
		Module.Drag(GameObject.Find(from), GameObject.Find(to), Mathf.Max(5, Mathf.RoundToInt(seconds / FrameLoop.FrameTime)));
		UnityEngine.Input.ReleaseKey(KeyCode.Mouse0);
		FrameLoop.Run(1f);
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
	public void TheDailySpinsFlickedWheelStopsOnThePrizeTheRewardGives()
	{
		Play();
		Click("MenuManager/HUD/DailySpinButton");
		var wheel = GameObject.Find("MenuManager/DailySpinDialog/Wheel").transform;
		var slices = wheel.GetComponentsInChildren<UISpinningWheelItem>();
		Assert.Equal(6, slices.Length);

		// Dragged from one slice over the next in five frames: faster than a turn a second.
		Module.Drag(slices[0].gameObject, slices[1].gameObject);
		FrameLoop.Run(1f);
		var body = wheel.GetComponent<Rigidbody2D>();
		Assert.False(body.isKinematic);
		FrameLoop.Run(10f);
		Assert.True(body.isKinematic);
		Assert.True(UIRewardDialog.Instance.IsActive);
		var prize = slices[Mathf.RoundToInt(Mathf.Floor(wheel.eulerAngles.z) * slices.Length / 360f) % slices.Length].Item;
		Assert.Equal(Localizer.Get(prize.Name), Text("MenuManager/RewardDialog/NameText"));

		int count = LocalPlayer.Instance.GetNumberOfItems(prize), credits = LocalPlayer.Instance.Record.Credits;
		Click("MenuManager/RewardDialog/AcceptButton");
		FrameLoop.Run(3f);
		Assert.False(UIRewardDialog.Instance.IsActive);
		Assert.Equal(count + prize.Count + credits, LocalPlayer.Instance.GetNumberOfItems(prize) + LocalPlayer.Instance.Record.Credits);
		Assert.True(LocalPlayer.Instance.Record.NextSpinTime > DateTime.Now.AddMinutes(1));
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
	public void AcceptingTheFirstMissionBringsTheGuest()
	{
		Play();
		Assert.True(UIMissionStartDialog.Instance.IsActive);
		Assert.Contains("Hammy", Text("MenuManager/MissionStartDialog/BriefingTextLabel"));

		Click("MenuManager/MissionStartDialog/AcceptButton");
		FrameLoop.Run(1f);
		Assert.False(UIMissionStartDialog.Instance.IsActive);
		Assert.False(Pen().Record.IsEmpty);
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

	const string Tools = "MenuManager/MinigameEnclosure/InteractionContainer/";

	[Fact]
	public void FoodWaterAndTheCleaningToolDragOntoThePenAndBackLeaves()
	{
		OpenThePen(true);
		Assert.Equal("MinigameEnclosure", MenuManager.Instance.CurrentMenu.name);
		Assert.Equal("x3", Text("MenuManager/MinigameEnclosure/FoodNumberText"));

		Drag(Tools + "FoodDragDrop", "World/HamsterHouse/Enclosure1/FoodBowl");
		Drag(Tools + "WaterDragDrop", "World/HamsterHouse/Enclosure1/WaterBowl");
		Assert.NotEqual(BowlState.Empty, Pen().Record.FoodBowlState);
		Assert.NotEqual(BowlState.Empty, Pen().Record.WaterBowlState);
		Assert.Equal("x2", Text("MenuManager/MinigameEnclosure/FoodNumberText"));
		Assert.False(GameObject.Find(Tools + "FoodDragDrop").GetComponent<UIMinigameEnclosureDragDropItem>().IsDraggable);

		Drag(Tools + "CleanDragDrop", "World/HamsterHouse/Enclosure1/Dirt");
		Assert.False(Pen().Record.IsDirty);

		Click("MenuManager/MinigameEnclosure/BackButton");
		FrameLoop.Run(2f);
		Assert.Equal("HUD", MenuManager.Instance.CurrentMenu.name);
		Assert.Null(MinigameRuntimeManager.Current);
	}

	[Fact]
	public void ATreatDraggedWithNoneInStockOpensTheShopOnceAndABoughtOneIsGiven()
	{
		OpenThePen();
		const string hamster = "World/HamsterHouse/Enclosure1/Hamster(Clone)";
		Drag(Tools + "TreatDragDrop", hamster);
		Assert.True(UIShopDialog.Instance.IsActive);
		Assert.Equal("Rodent treat", Text("MenuManager/ShopDialog/TitleText"));
		// The drag hit the guest once: one effect where it failed.
		Assert.Single(GameObject.Find("MenuManager/MinigameEnclosure").transform.Cast<Transform>(), t => t.name == "Sparkle" && t.gameObject.activeSelf);

		LocalPlayer.Instance.AddCredits(16);
		Click("MenuManager/ShopDialog/BuyButton");
		Assert.Equal("DefaultBackground", GameObject.Find("MenuManager/ShopDialog/BuyButton").GetComponent<Image>().sprite.name);
		Click("MenuManager/ShopDialog/BuyButton");
		Assert.Equal("DisabledBackground", GameObject.Find("MenuManager/ShopDialog/BuyButton").GetComponent<Image>().sprite.name);
		Assert.Equal("x2", Text("MenuManager/MinigameEnclosure/TreatNumberText"));
		Click("MenuManager/ShopDialog/CloseButton");
		FrameLoop.Run(1f);

		Drag(Tools + "TreatDragDrop", hamster);
		Assert.Equal("x1", Text("MenuManager/MinigameEnclosure/TreatNumberText"));
		Assert.False(UIShopDialog.Instance.IsActive);
	}

	[Fact]
	public void StrokingTheGuestLongEnoughEndsThePetMinigameWithMoreSatisfaction()
	{
		OpenThePen();
		const string hamster = "World/HamsterHouse/Enclosure1/Hamster(Clone)";
		int satisfaction = Pen().Record.GetAverageSatisfaction();
		Drag(Tools + "PetDragDrop", hamster);
		FrameLoop.Run(1f);
		Assert.Equal("MinigamePet", MenuManager.Instance.CurrentMenu.name);

		Drag("World/HamsterHouse/Enclosure1/FoodBowl", hamster, 6f);
		FrameLoop.Run(2f);
		Assert.Equal("MinigameEnclosure", MenuManager.Instance.CurrentMenu.name);
		Assert.Equal(satisfaction + 1, Pen().Record.GetAverageSatisfaction());
	}

	[Fact]
	public void TheHamstersShowerOpensItsToolsInTurnAndEndsBackInThePen()
	{
		OpenThePen();
		const string hamster = "World/HamsterHouse/Enclosure1/Hamster(Clone)";
		Drag("MenuManager/MinigameEnclosure/CustomMinigameButton/CustomMinigameDragDrop", hamster);
		FrameLoop.Run(1f);
		Assert.Equal("MinigameShower", MenuManager.Instance.CurrentMenu.name);
		var soap = GameObject.Find("MenuManager/MinigameShower/SoapDragAndDrop").GetComponent<UIMinigameShowerDragDropItem>();
		Assert.False(soap.IsDraggable);

		Drag("MenuManager/MinigameShower/FirstShowerDragAndDrop", hamster, 6f);
		Assert.True(soap.IsDraggable);
		foreach (var tool in new[] { "Soap", "SecondShower", "Towel" })
			Drag("MenuManager/MinigameShower/" + tool + "DragAndDrop", hamster, 6f);
		FrameLoop.Run(2f);
		Assert.Equal("MinigameEnclosure", MenuManager.Instance.CurrentMenu.name);
		Assert.Equal("Enclosure", MinigameRuntimeManager.Current.MinigameSettingsInstance.Id);
		Assert.False(elbeRo.UI.UGUI.UGUIDragDropItem.IsAnyDrag);
	}

	[Fact]
	public void TheCatsCareTakesTheGlassThenTheOtherToolsAndEndsBackInThePen()
	{
		FinishTheTutorial();
		LocalPlayer.Instance.AddCredits(200);
		Program.Tap("World/CatHouse/Enclosure1");
		Click("MenuManager/UnlockBuildingDialog/UnlockButton");
		FrameLoop.Run(2f);
		Click("MenuManager/MissionStartDialog/AcceptButton");
		FrameLoop.Run(2f);
		Program.Tap("World/CatHouse/Enclosure1");
		FrameLoop.Run(2f);
		const string cat = "World/CatHouse/Enclosure1/Cat(Clone)";
		Drag("MenuManager/MinigameEnclosure/CustomMinigameButton/CustomMinigameDragDrop", cat);
		FrameLoop.Run(1f);
		Assert.Equal("MinigameCatCare", MenuManager.Instance.CurrentMenu.name);

		Drag("MenuManager/MinigameCatCare/GlassDragAndDrop", cat);
		foreach (var tool in new[] { "Brush", "Powder", "Comb" })
		{
			Assert.True(GameObject.Find("MenuManager/MinigameCatCare/" + tool + "DragAndDrop").GetComponent<UIMinigameShowerDragDropItem>().IsDraggable);
			Drag("MenuManager/MinigameCatCare/" + tool + "DragAndDrop", cat, 6f);
		}
		FrameLoop.Run(2f);
		Assert.Equal("MinigameEnclosure", MenuManager.Instance.CurrentMenu.name);
	}

	[Fact]
	public void AnUpgradeItemBoughtHidesTheListAndTheLevelUpShowsTheNewLevel()
	{
		OpenThePen();
		Click("MenuManager/MinigameEnclosure/UpgradeButton");
		FrameLoop.Run(1f);
		const string item = "MenuManager/UpgradeDialog/ScrollView/LayoutGroup/UpgradeItem[1]/";
		Assert.Equal("Second pen", ScreenPrinter.Find(item + "TitleText").GetComponent<Text>().text);
		Assert.Equal("100", ScreenPrinter.Find(item + "CostsText").GetComponent<Text>().text);
		Assert.NotNull(Module.Click(ScreenPrinter.Find(item + "UpgradeButton")));
		FrameLoop.Run(1f);
		Assert.True(UIUpgradeDialog.Instance.IsActive);

		LocalPlayer.Instance.AddCredits(100);
		Module.Click(ScreenPrinter.Find(item + "UpgradeButton"));
		FrameLoop.Run(1f);
		Assert.False(UIUpgradeDialog.Instance.IsActive);
		Assert.True(UILevelUpDialog.Instance.IsActive);
		Assert.Equal("Second pen", Text("MenuManager/LevelUpDialog/TitleText"));
		Assert.Equal(1, Pen().BuildingController.Record.GetCurrentLevel());
		Assert.Equal(0, LocalPlayer.Instance.Record.Credits);
	}

	[Fact]
	public void TheQuestsDialogFollowsTheQuestAndItsFinishButtonPaysOut()
	{
		Play();
		Click("MenuManager/MissionStartDialog/AcceptButton");
		// As the tutorial's StartAllQuestChains action does.
		QuestManager.StartAllQuestChains(LocalPlayer.Instance);
		Click("MenuManager/HUD/QuestButton");
		FrameLoop.Run(1f);
		Assert.Equal("0/3", Text("MenuManager/QuestsDialog/Item0/ValueText"));
		Assert.False(GameObject.Find("MenuManager/QuestsDialog/Item0/FinishQuestButton"));

		for (int i = 0; i < 3; i++)
		{
			Program.Tap(UnityEngine.Object.FindObjectOfType<Collectible>().name);
			LocalPlayer.Instance.Record.NextCollectibleSpawn = DateTime.Now;
			FrameLoop.Run(0.5f);
		}
		Assert.Equal("3/3", Text("MenuManager/QuestsDialog/Item0/ValueText"));
		int credits = LocalPlayer.Instance.Record.Credits;
		Click("MenuManager/QuestsDialog/Item0/FinishQuestButton");
		FrameLoop.Run(1f);
		Assert.Equal(credits + 50, LocalPlayer.Instance.Record.Credits);
		Assert.Equal("Builder", Text("MenuManager/QuestsDialog/Item0/TitleText"));
	}

	[Fact]
	public void TheFinishedMissionCountsItsRewardAndTheBonusVideoDoublesIt()
	{
		FinishTheTutorial();
		Click("MenuManager/HUD/CycleDayButton");
		FrameLoop.Run(6f);
		Program.Tap("World/HamsterHouse/Enclosure1");
		FrameLoop.Run(2f);
		LookAfterTheGuest(true);
		var mission = LocalPlayer.Instance.Record.Missions.FindFirst(m => true);
		IronSource.RewardedVideoAvailable = IronSource.WatchesVideoToEnd = true;
		Click("MenuManager/HUD/CycleDayButton");
		FrameLoop.Run(6f);
		Assert.True(UIMissionFinishDialog.Instance.IsActive);
		int reward = mission.GetReward(), credits = LocalPlayer.Instance.Record.Credits;
		Assert.Equal(reward.ToCredits(), Text("MenuManager/MissionFinishDialog/RewardCreditsText"));

		Click("MenuManager/MissionFinishDialog/BonusButton");
		FrameLoop.Run(3f);
		Assert.False(UIMissionFinishDialog.Instance.IsActive);
		Assert.Equal(credits + 2 * reward, LocalPlayer.Instance.Record.Credits);

		// The next guest asks as the new day starts; skipping it leaves the pen empty.
		FrameLoop.Run(3f);
		Assert.True(UIMissionStartDialog.Instance.IsActive);
		Click("MenuManager/MissionStartDialog/SkipButton");
		FrameLoop.Run(1f);
		Assert.False(UIMissionStartDialog.Instance.IsActive);
		Assert.True(Pen().Record.IsEmpty);
	}

	[Fact]
	public void TheDayCyclesHintAtADirtyPenOpensItOnATap()
	{
		FinishTheTutorial();
		Click("MenuManager/HUD/CycleDayButton");
		FrameLoop.Run(6f);
		Click("MenuManager/HUD/CycleDayButton");
		Assert.Equal("Hamster house is dirty. Tap it to clean it.", Text("MenuManager/TutorialMessage/MessageText"));
		Assert.Equal("2", Text("MenuManager/HUD/DaysText"));

		Click("MenuManager/TutorialMessage/Background");
		FrameLoop.Run(2f);
		Assert.False(UITutorialMessage.Instance.IsActive);
		Assert.Equal("MinigameEnclosure", MenuManager.Instance.CurrentMenu.name);
	}

	[Fact]
	public void TheTutorialDialogShowsItsTextUntilOkOrEscape()
	{
		UITutorialDialog.Instance.Show(null, "Tutorial.Feed");
		FrameLoop.Step();
		Assert.Equal(Localizer.Get("Tutorial.Feed"), Text("MenuManager/TutorialDialog/Message"));
		Click("MenuManager/TutorialDialog/OkButton");
		FrameLoop.Run(0.5f);
		Assert.False(UITutorialDialog.Instance.IsActive);

		UITutorialDialog.Instance.Show(null, "Tutorial.Water");
		UnityEngine.Input.TapKey(KeyCode.Escape);
		FrameLoop.Run(0.5f);
		Assert.False(UITutorialDialog.Instance.IsActive);
	}
}
