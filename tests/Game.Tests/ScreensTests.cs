/*
 * Drives the started game's screens through Click, Module.Drag, Program.Tap and simulated keys,
 * then checks dialog visibility, texts and the player's record. OpenThePen and FinishTheTutorial
 * walk the tutorial's first steps, so a test can begin inside the enclosure minigame or after the
 * tutorial. Tests that only need the menus call Start and skip Play. The IronSource flags set here
 * are put back by SceneTest's Dispose.
 */
using System;
using System.Linq;
using elbeRo.UI.Menu;
using Host;
using PetHotel.Extensions;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Items;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.Quests;
using PetHotel.GameLogic.World;
using PetHotel.GameLogic.World.Buildings;
using PetHotel.UI.Dialogs;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The game's screens in the first scene as the start builds it, driven by clicks, drags and keys.
/// </summary>
public class ScreensTests : SceneTest
{
	/// <summary>The tutorial's first guest accepted and its pen opened: the enclosure menu.</summary>
	static void OpenThePen()
	{
		Play(3f);
		Click("MenuManager/MissionStartDialog/AcceptButton");
		FrameLoop.Run(2f);
		// Taps the first pen in the world; the 2 s run lets the enclosure menu open.
		Program.Tap("World/HamsterHouse/Enclosure1");
		FrameLoop.Run(2f);
	}

	/// <summary>The tutorial: the first guest fed and watered in its pen, then back to the hotel.</summary>
	static void FinishTheTutorial()
	{
		OpenThePen();
		Drag(Tools + "FoodDragDrop", "World/HamsterHouse/Enclosure1/FoodBowl");
		Drag(Tools + "WaterDragDrop", "World/HamsterHouse/Enclosure1/WaterBowl");
		Click("MenuManager/MinigameEnclosure/BackButton");
		FrameLoop.Run(2f);
		Click("MenuManager/TutorialMessage/Background");
	}

	/// <summary>A drag with the left button held.</summary>
	static void Drag(string from, string to)
	{
		// The left button is held through the drag so the handlers see it pressed, then released
		// before the 1 s run.
		UnityEngine.Input.PressKey(KeyCode.Mouse0);
		Module.Drag(GameObject.Find(from), GameObject.Find(to));
		UnityEngine.Input.ReleaseKey(KeyCode.Mouse0);
		FrameLoop.Run(1f);
	}

	/// <summary>
	/// Path prefix of the enclosure menu's drag sources: food, water and treat.
	/// </summary>
	const string Tools = "MenuManager/MinigameEnclosure/InteractionContainer/";

	[Fact]
	public void OptionsSliderSetsTheMusicVolumeAndCloseHidesTheDialog()
	{
		Start(3.5f);
		Click("MenuManager/MainMenu/OptionsButton");
		Assert.True(UIOptionsDialog.Instance.IsActive);
		// The music slider starts at full volume.
		Assert.Equal(1f, GameObject.Find("MenuManager/OptionsDialog/MusicSlider").GetComponent<Slider>().value);

		// The pointer goes down in the slider's middle.
		Click("MenuManager/OptionsDialog/MusicSlider");
		// Only the music category takes the slider's 0.5 and sfx stays at 1; three decimals are
		// allowed for the slider's float value.
		Assert.Equal(0.5f, AudioManager.GetVolume(AudioManager.musicCategoryId), 3);
		Assert.Equal(1f, AudioManager.GetVolume(AudioManager.sfxCategoryId), 3);

		Click("MenuManager/OptionsDialog/CloseButton");
		FrameLoop.Run(1f);
		Assert.False(UIOptionsDialog.Instance.IsActive);
		// Closing the dialog returns to the menu that was current before it opened.
		Assert.True(MenuManager.Instance.CurrentMenu.IsActive);
	}

	[Fact]
	public void MessageBoxButtonsHideItAndRunTheirCallback()
	{
		Start(3.5f);
		string pressed = null;
		UIMessageBoxDialog.Instance.Show("MessageBox.Headline.Review", "MessageBox.Text.Review",
			new UIMessageBoxDialog.ButtonCallback("MessageBox.No", () => pressed = "No"),
			new UIMessageBoxDialog.ButtonCallback("MessageBox.Yes", () => pressed = "Yes"));
		// One step lets the dialog lay out its buttons before they are read.
		FrameLoop.Step();
		var layout = GameObject.Find("MenuManager/MessageBoxDialog/ButtonLayoutGroup").transform;
		Assert.Equal(Localizer.Get("MessageBox.Headline.Review"), Text("MenuManager/MessageBoxDialog/HeadlineText"));
		// Buttons appear in the order they were passed to Show: No first, Yes second.
		Assert.Equal(new[] { Localizer.Get("MessageBox.No"), Localizer.Get("MessageBox.Yes") },
			new[] { layout.GetChild(0).GetComponentInChildren<Text>().text, layout.GetChild(1).GetComponentInChildren<Text>().text });

		Assert.NotNull(Module.Click(layout.GetChild(1).gameObject));
		FrameLoop.Run(0.5f);
		// Clicking the second button ran its callback and hid the box.
		Assert.Equal("Yes", pressed);
		Assert.False(UIMessageBoxDialog.Instance.IsActive);
	}

	[Fact]
	public void EscapeOnTheYesNoDialogDeclines()
	{
		Start(3.5f);
		bool? accepted = null;
		UIMessageBoxYesNoDialog.Instance.Show("NoConnection.TitleIAP", "NoConnection.Message",
			UIMessageBoxYesNoDialog.MessageBoxButtons.Yes | UIMessageBoxYesNoDialog.MessageBoxButtons.No, () => accepted = true, () => accepted = false);
		FrameLoop.Step();
		Assert.True(GameObject.Find("MenuManager/MessageBoxYesNoDialog/DeclineButton").activeSelf);

		// With the No button shown, Escape takes the decline path and runs the second callback.
		UnityEngine.Input.TapKey(KeyCode.Escape);
		FrameLoop.Run(0.5f);
		// accepted is nullable, so comparing with false distinguishes a decline from null, which
		// would mean no callback ran.
		Assert.Equal(false, accepted);
		Assert.False(UIMessageBoxYesNoDialog.Instance.IsActive);
	}

	[Fact]
	public void ProgressDialogFillsItsBarEachFrameAndOnlyItsBackButtonCloses()
	{
		Start(3.5f);
		float progress = 0.25f;
		bool back = false;
		// The progress function is polled each frame, so the bar reads 0.25 and then 0.75 after
		// one step.
		UIProgressDialog.Instance.Show(null, () => progress, false, true, () => back = true);
		FrameLoop.Step();
		var bar = GameObject.Find("MenuManager/ProgressDialog/ProgressBar").GetComponent<Image>();
		Assert.Equal(0.25f, bar.fillAmount);
		progress = 0.75f;
		FrameLoop.Step();
		Assert.Equal(0.75f, bar.fillAmount);

		// Escape is ignored here; only the close button runs the back callback and hides the
		// dialog.
		UnityEngine.Input.TapKey(KeyCode.Escape);
		FrameLoop.Run(0.5f);
		Assert.True(UIProgressDialog.Instance.IsActive);

		Click("MenuManager/ProgressDialog/CloseButton");
		FrameLoop.Run(0.5f);
		Assert.True(back);
		Assert.False(UIProgressDialog.Instance.IsActive);
	}

	[Fact]
	public void TheDailySpinsFlickedWheelStopsOnThePrizeTheRewardGivesTwiceForAWatchedVideo()
	{
		// Set before Play so the game starts with a rewarded video available.
		IronSource.RewardedVideoAvailable = true;
		Play(3f);
		Click("MenuManager/HUD/DailySpinButton");
		var wheel = GameObject.Find("MenuManager/DailySpinDialog/Wheel").transform;
		var slices = wheel.GetComponentsInChildren<UISpinningWheelItem>();
		// Six slices, so each covers 60 degrees of the wheel.
		Assert.Equal(6, slices.Length);

		// Dragged from one slice over the next in five frames: faster than a turn a second.
		Module.Drag(slices[0].gameObject, slices[1].gameObject);
		FrameLoop.Run(1f);
		var body = wheel.GetComponent<Rigidbody2D>();
		// The wheel's body is dynamic while spinning. Once it stops it turns kinematic and the
		// reward dialog opens.
		Assert.False(body.isKinematic);
		FrameLoop.Run(10f);
		Assert.True(body.isKinematic);
		Assert.True(UIRewardDialog.Instance.IsActive);
		// The prize is the slice at the final angle: floor(z) × 6 / 360, rounded, modulo 6. At z =
		// 200, 200 × 6 / 360 = 3.33 rounds to slice 3.
		var prize = slices[Mathf.RoundToInt(Mathf.Floor(wheel.eulerAngles.z) * slices.Length / 360f) % slices.Length].Item;
		Assert.Equal(Localizer.Get(prize.Name), Text("MenuManager/RewardDialog/NameText"));

		int count = LocalPlayer.Instance.GetNumberOfItems(prize), credits = LocalPlayer.Instance.Record.Credits;
		Click("MenuManager/RewardDialog/RewardButton");
		FrameLoop.Run(4f);
		Assert.False(UIRewardDialog.Instance.IsActive);
		// Item count plus credits grows by 2 × prize.Count, whether the prize lands as items or as
		// credits, because the watched video doubles it.
		Assert.Equal(count + 2 * prize.Count + credits, LocalPlayer.Instance.GetNumberOfItems(prize) + LocalPlayer.Instance.Record.Credits);
		// The next spin is scheduled more than a minute from now.
		Assert.True(LocalPlayer.Instance.Record.NextSpinTime > DateTime.Now.AddMinutes(1));
	}

	[Fact]
	public void PlayShowsTheHUDWithThePlayersDayAndCountedCreditsAndHomeGoesBack()
	{
		Play(3f);
		Assert.Equal("HUD", MenuManager.Instance.CurrentMenu.name);
		// A new player is on day 1.
		Assert.Equal("1", Text("MenuManager/HUD/DaysText"));
		int credits = LocalPlayer.Instance.Record.Credits;
		Assert.Equal(credits.ToCredits(), Text("MenuManager/HUD/CreditsText"));

		LocalPlayer.Instance.AddCredits(250);
		FrameLoop.Run(1f);
		// The credits text counts up over time: after 1 s it has not reached the new total, after
		// 2.1 s it has.
		Assert.NotEqual((credits + 250).ToCredits(), Text("MenuManager/HUD/CreditsText"));
		FrameLoop.Run(1.1f);
		Assert.Equal((credits + 250).ToCredits(), Text("MenuManager/HUD/CreditsText"));

		Click("MenuManager/HUD/HomeButton");
		FrameLoop.Run(3f);
		Assert.Equal("MainMenu", MenuManager.Instance.CurrentMenu.name);
		// Going home shuts the player down.
		Assert.False(LocalPlayer.Instance.IsInitialized);
	}

	[Fact]
	public void CycleDayCoversTheHotelWithTheDayUntilTheNextBeginsWithAnInterstitial()
	{
		IronSource.InterstitialAvailable = true;
		int shown = 0;
		Action counter = () => shown++;
		IronSourceEvents.onInterstitialAdShowSucceededEvent += counter;
		try
		{
			Play(3f);
			// The dialog preloads an interstitial as it opens and shows it once it is up.
			Click("MenuManager/HUD/CycleDayButton");
			Assert.True(UIDayCycleDialog.Instance.IsActive);
			Assert.Equal("Day 1", Text("MenuManager/DayCycleDialog/DayText"));
			// No interstitial is shown when the dialog opens; one has been shown by the time the
			// day moves, 3.5 s later.
			Assert.Equal(0, shown);

			FrameLoop.Run(3.5f);
			Assert.False(UIDayCycleDialog.Instance.IsActive);
			Assert.Equal("2", Text("MenuManager/HUD/DaysText"));
			Assert.Equal(1, shown);
		}
		finally
		{
			IronSourceEvents.onInterstitialAdShowSucceededEvent -= counter;
		}
	}

	[Fact]
	public void UnlockingABuildingTakesItsCostOnlyWhenThePlayerHasIt()
	{
		Play(3f);
		BuildingController cats;
		Assert.True(BuildingManager.TryGetBuilding(AnimalType.Cat, out cats));
		// Tapping the locked cat house opens its unlock dialog.
		Program.Tap("World/CatHouse/Enclosure1");
		Assert.True(UIUnlockBuildingDialog.Instance.IsActive);
		int cost = cats.Record.Settings.UnlockCosts;
		Assert.Equal(cost.ToCredits(), Text("MenuManager/UnlockBuildingDialog/SoftCurrencyText"));
		// With no credits the unlock button shows its disabled sprite, and clicking it leaves the
		// house locked.
		Assert.Equal("DisabledBackground", GameObject.Find("MenuManager/UnlockBuildingDialog/UnlockButton").GetComponent<Image>().sprite.name);

		Click("MenuManager/UnlockBuildingDialog/UnlockButton");
		Assert.True(UIUnlockBuildingDialog.Instance.IsActive);
		Assert.False(cats.Record.IsUnlocked);

		// Exactly the cost is added, so paying it leaves 0.
		LocalPlayer.Instance.AddCredits(cost);
		Click("MenuManager/UnlockBuildingDialog/UnlockButton");
		FrameLoop.Run(1f);
		Assert.False(UIUnlockBuildingDialog.Instance.IsActive);
		Assert.True(cats.Record.IsUnlocked);
		Assert.Equal(0, LocalPlayer.Instance.Record.Credits);
		// The unlocked pen asks for its first guests.
		Assert.True(UIMissionStartDialog.Instance.IsActive);
	}

	[Fact]
	public void ATreatDraggedWithNoneInStockOpensTheShopOnceAndABoughtOneIsGiven()
	{
		OpenThePen();
		// Path of the spawned hamster under its pen.
		const string hamster = "World/HamsterHouse/Enclosure1/Hamster(Clone)";
		// With no treats in stock, dragging a treat onto the hamster opens the shop for it
		// instead.
		Drag(Tools + "TreatDragDrop", hamster);
		Assert.True(UIShopDialog.Instance.IsActive);
		Assert.Equal("Rodent treat", Text("MenuManager/ShopDialog/TitleText"));
		// The drag hit the guest once: one effect where it failed.
		Assert.Single(GameObject.Find("MenuManager/MinigameEnclosure").transform.Cast<Transform>(), t => t.name == "Sparkle" && t.gameObject.activeSelf);

		// 16 credits pay for two treats: after the first buy the button is still enabled, after
		// the second it shows disabled, and the count reads x2.
		LocalPlayer.Instance.AddCredits(16);
		Click("MenuManager/ShopDialog/BuyButton");
		Assert.Equal("DefaultBackground", GameObject.Find("MenuManager/ShopDialog/BuyButton").GetComponent<Image>().sprite.name);
		Click("MenuManager/ShopDialog/BuyButton");
		Assert.Equal("DisabledBackground", GameObject.Find("MenuManager/ShopDialog/BuyButton").GetComponent<Image>().sprite.name);
		Assert.Equal("x2", Text("MenuManager/MinigameEnclosure/TreatNumberText"));
		Click("MenuManager/ShopDialog/CloseButton");
		FrameLoop.Run(1f);

		Drag(Tools + "TreatDragDrop", hamster);
		// With a treat in stock, the same drag gives it to the hamster, leaving x1, and the shop
		// stays closed.
		Assert.Equal("x1", Text("MenuManager/MinigameEnclosure/TreatNumberText"));
		Assert.False(UIShopDialog.Instance.IsActive);
	}

	[Fact]
	public void TheQuestsDialogFollowsTheQuestAndItsFinishButtonPaysOut()
	{
		Play(3f);
		Click("MenuManager/MissionStartDialog/AcceptButton");
		// As the tutorial's StartAllQuestChains action does.
		QuestManager.StartAllQuestChains(LocalPlayer.Instance);
		var player = LocalPlayer.Instance;
		// The started chain holds a single quest at 0 of 3.
		Assert.Equal("Collect 3 items around the hotel (0/3).", Assert.Single(player.Record.Quests).GetLocalizedDescription());
		Click("MenuManager/HUD/QuestButton");
		FrameLoop.Run(1f);
		Assert.Equal("0/3", Text("MenuManager/QuestsDialog/Item0/ValueText"));
		// The finish button does not exist until the quest is complete, and a missing object
		// counts as false for Assert.False.
		Assert.False(GameObject.Find("MenuManager/QuestsDialog/Item0/FinishQuestButton"));

		for (int i = 0; i < 3; i++)
		{
			// Each tap picks up a collectible. Setting NextCollectibleSpawn to now lets the next
			// one appear within the 0.5 s run.
			Program.Tap(UnityEngine.Object.FindObjectOfType<Collectible>().name);
			player.Record.NextCollectibleSpawn = DateTime.Now;
			FrameLoop.Run(0.5f);
		}
		Assert.Equal("3/3", Text("MenuManager/QuestsDialog/Item0/ValueText"));
		var treat = Resources.Load<ItemSettings>("Data/Items/RodentTreat");
		int credits = player.Record.Credits, treats = player.GetNumberOfItems(treat);
		Click("MenuManager/QuestsDialog/Item0/FinishQuestButton");
		FrameLoop.Run(1f);
		// Finishing pays 50 credits and one RodentTreat, and the chain's next quest takes the same
		// slot.
		Assert.Equal(credits + 50, player.Record.Credits);
		Assert.Equal(treats + 1, player.GetNumberOfItems(treat));
		Assert.Equal("Builder", Text("MenuManager/QuestsDialog/Item0/TitleText"));
		Assert.Equal("Upgrade the hamster house to level 1.", Assert.Single(player.Record.Quests).GetLocalizedDescription());
	}

	[Fact]
	public void TheDayCyclesHintAtADirtyPenOpensItOnATap()
	{
		FinishTheTutorial();
		Click("MenuManager/HUD/CycleDayButton");
		// The first cycle after the tutorial moves to day 2. The second press is stopped by the
		// dirty pen's hint, so the day stays at 2.
		FrameLoop.Run(6f);
		Click("MenuManager/HUD/CycleDayButton");
		Assert.Equal("Hamster house is dirty. Tap it to clean it.", Text("MenuManager/TutorialMessage/MessageText"));
		Assert.Equal("2", Text("MenuManager/HUD/DaysText"));

		Click("MenuManager/TutorialMessage/Background");
		FrameLoop.Run(2f);
		// Tapping the hint closes it and opens the pen's minigame menu.
		Assert.False(UITutorialMessage.Instance.IsActive);
		Assert.Equal("MinigameEnclosure", MenuManager.Instance.CurrentMenu.name);
	}

	[Fact]
	public void TheTutorialDialogShowsItsTextUntilOk()
	{
		// Escape, the other way out, is taken in play by the tutorial's test.
		Start(3.5f);
		// No title is given; the message is looked up by its localization id.
		UITutorialDialog.Instance.Show(null, "Tutorial.Feed");
		FrameLoop.Step();
		Assert.Equal(Localizer.Get("Tutorial.Feed"), Text("MenuManager/TutorialDialog/Message"));
		Click("MenuManager/TutorialDialog/OkButton");
		FrameLoop.Run(0.5f);
		Assert.False(UITutorialDialog.Instance.IsActive);
	}
}
