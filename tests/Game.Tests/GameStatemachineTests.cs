using System.Collections.Generic;
using elbeRo.UI.UGUI;
using Host;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Items;
using PetHotel.GameLogic.Minigames;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.Tutorial;
using PetHotel.GameLogic.World.Buildings;
using PetHotel.UI.Dialogs;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's statemachines in the first scene after the main menu's Play, through the screens they drive: the
/// tutorial that brings the first guest, the minigames the pens and animals start with their menus, the buildings'
/// upgrade states bought in their dialogs, and the swipe between pens.
/// </summary>
public class GameStatemachineTests : SceneTest
{
	public GameStatemachineTests()
	{
		Play(1f);
	}

	static EnclosureRecord Pen { get { return LocalPlayer.Instance.Record.Buildings.FindFirstEnclosure(e => e.Settings.Id == "Hamster.Enclosure1"); } }

	static AnimalRecord Hamster { get { return Pen.GetAnimal(0); } }

	static TutorialRuntime Tutorial { get { return UnityEngine.Object.FindObjectOfType<TutorialBehaviour>().Runtime; } }

	static void Drag(string from, string to)
	{
		Drag(GameObject.Find(from), GameObject.Find(to));
	}

	static void Drag(GameObject from, GameObject to)
	{
		Module.Drag(from, to);
		FrameLoop.Step();
	}

	/// <summary>A finger put on the object and held there for that long, then lifted.</summary>
	static void Hold(GameObject target, float seconds)
	{
		UnityEngine.Input.SetTouches(new Touch { fingerId = 0, phase = TouchPhase.Began });
		Module.PressPointer(target, 0);
		FrameLoop.Step();
		UnityEngine.Input.SetTouches(new Touch { fingerId = 0, phase = TouchPhase.Stationary });
		FrameLoop.Run(seconds);
		Module.ReleasePointer(target, 0);
		UnityEngine.Input.SetTouches();
		FrameLoop.Step();
	}

	/// <summary>The item dragged onto the animal and over it, the finger down, for a little longer than the tool time.</summary>
	static void HoldDrag(GameObject item, GameObject animal)
	{
		UnityEngine.Input.SetTouches(new Touch { fingerId = 0, phase = TouchPhase.Moved });
		Module.Drag(item, animal, 280, 0);
		UnityEngine.Input.SetTouches();
		FrameLoop.Step();
	}

	/// <summary>The player's items and credits (a dropped coin is credited).</summary>
	static int Wealth { get { return LocalPlayer.Instance.Record.Items.CountAll(i => true) + LocalPlayer.Instance.Record.Credits; } }

	static string Menu { get { return elbeRo.UI.Menu.MenuManager.Instance.CurrentMenu.name; } }

	/// <summary>The tutorial's first guest accepted, the camera on its pen.</summary>
	static void AcceptGuest()
	{
		Click("MenuManager/MissionStartDialog/AcceptButton");
		FrameLoop.Run(1.5f);
	}

	static void OpenPen()
	{
		Program.Tap("World/HamsterHouse/Enclosure1");
		FrameLoop.Run(0.5f);
	}

	[Fact]
	public void TheTutorialFollowsThePlayerBlocksInputWhereItSaysAndResumesAtItsSavedStepAfterARestart()
	{
		var steps = new List<string>();
		Tutorial.OnStateEnter += (runtime, state, last) => steps.Add(state.UniqueName);
		Assert.Equal("Welcome to your pet hotel! Your first guest is on the way.", Text("MenuManager/TutorialMessage/MessageText"));
		Assert.True(UIMissionStartDialog.Instance.IsActive);

		// While the camera flies to the guest's pen the world takes no touch.
		Click("MenuManager/MissionStartDialog/AcceptButton");
		Assert.Equal(new[] { "Focus" }, steps);
		OpenPen();
		Assert.Null(MinigameRuntimeManager.Current);
		FrameLoop.Run(1f);
		Assert.Equal(new[] { "Focus", "Open Enclosure" }, steps);
		Assert.True(UITutorialFinger.Instance.IsActive);
		Assert.True(Hamster.AnimalController);

		// In the pen the back button is held until the hamster has food and water. Stopped after the food, the
		// game resumes at the step last saved: the pen to open.
		OpenPen();
		Assert.Equal("Feed", steps[2]);
		Click("MenuManager/MinigameEnclosure/BackButton");
		Assert.NotNull(MinigameRuntimeManager.Current);
		Drag("MenuManager/MinigameEnclosure/InteractionContainer/FoodDragDrop", "World/HamsterHouse/Enclosure1/FoodBowl");
		Assert.Equal(new[] { "Feeding", "Water" }, steps.GetRange(3, 2));

		LocalPlayer.Instance.Shutdown();
		Play(1f);
		Assert.Equal("Your guest has arrived! Tap the pen to look after it.", Text("MenuManager/TutorialMessage/MessageText"));
		Assert.True(UITutorialFinger.Instance.IsActive);
		OpenPen();
		Drag("MenuManager/MinigameEnclosure/InteractionContainer/WaterDragDrop", "World/HamsterHouse/Enclosure1/WaterBowl");
		Assert.Equal(50, LocalPlayer.Instance.Record.Credits);
		Assert.Equal(Tutorial.Statemachine.FindStateByName("Done").GuidHash, Tutorial.Record.CurrentStateUniqueHash);

		// Its reward opens the tutorial dialog over the pen: the back key closes it, not the pen.
		Assert.Equal("Look after your guests every day. When a stay ends, the owner pays you.", Text("MenuManager/TutorialDialog/Message"));
		UnityEngine.Input.TapKey(KeyCode.Escape);
		FrameLoop.Run(0.5f);
		Assert.False(UITutorialDialog.Instance.IsActive);
		Assert.NotNull(MinigameRuntimeManager.Current);
		Click("MenuManager/MinigameEnclosure/BackButton");
		FrameLoop.Run(0.5f);
		Assert.Null(MinigameRuntimeManager.Current);
	}

	[Fact]
	public void ThePensMinigameFeedsWatersCleansAndTreatsUntilItsBackButtonCancelsItAndItStartsAgain()
	{
		AcceptGuest();
		Pen.IsDirty = true;
		OpenPen();
		var runtime = MinigameRuntimeManager.Current;
		Assert.Equal("Enclosure", runtime.MinigameSettingsInstance.Id);
		Assert.Same(Pen.Controller, runtime.Target);
		Assert.Equal("MinigameEnclosure", Menu);

		var player = LocalPlayer.Instance;
		player.AddItem(new ItemRecord(Pen.Settings.TreatItem));
		int treats = player.GetNumberOfItems(Pen.Settings.TreatItem);
		Assert.Equal("x3", Text("MenuManager/MinigameEnclosure/FoodNumberText"));
		Drag("MenuManager/MinigameEnclosure/InteractionContainer/FoodDragDrop", "World/HamsterHouse/Enclosure1/FoodBowl");
		Drag("MenuManager/MinigameEnclosure/InteractionContainer/WaterDragDrop", "World/HamsterHouse/Enclosure1/WaterBowl");
		Drag("MenuManager/MinigameEnclosure/InteractionContainer/CleanDragDrop", "World/HamsterHouse/Enclosure1/Dirt");
		Assert.Equal(BowlState.Filled, Pen.FoodBowlState);
		Assert.Equal(BowlState.Filled, Pen.WaterBowlState);
		Assert.False(Pen.IsDirty);
		// The food taken from the stock, and its tool put away while the bowl is full.
		Assert.Equal(2, player.GetNumberOfItems(Pen.Settings.FoodItem));
		Assert.Equal("x2", Text("MenuManager/MinigameEnclosure/FoodNumberText"));
		Assert.False(GameObject.Find("MenuManager/MinigameEnclosure/InteractionContainer/FoodDragDrop").GetComponent<UGUIDragDropItem>().IsDraggable);

		// The hamster reacts to a touch, and takes a treat dropped on it.
		var hamster = Hamster.AnimalController.AnimalAgent;
		Click(hamster.gameObject);
		Assert.True(hamster.GetComponent<Animator>().GetBool("React"));
		Drag(GameObject.Find("MenuManager/MinigameEnclosure/InteractionContainer/TreatDragDrop"), hamster.gameObject);
		Assert.True(Pen.UsedTreat);
		Assert.Equal(treats - 1, player.GetNumberOfItems(Pen.Settings.TreatItem));

		Click("MenuManager/MinigameEnclosure/BackButton");
		FrameLoop.Run(0.5f);
		Assert.Null(MinigameRuntimeManager.Current);
		Assert.Equal("HUD", Menu);
		OpenPen();
		Assert.NotSame(runtime, MinigameRuntimeManager.Current);
		Assert.Equal("Enclosure", MinigameRuntimeManager.Current.MinigameSettingsInstance.Id);
	}

	[Fact]
	public void PettingTheHamsterLongEnoughFinishesWithItsRewardAndASecondRoundStartsAfterwards()
	{
		AcceptGuest();
		OpenPen();
		var pen = MinigameRuntimeManager.Current;
		var hamster = Hamster.AnimalController.AnimalAgent.gameObject;
		int satisfaction = Hamster.Satisfaction;
		Drag(GameObject.Find("MenuManager/MinigameEnclosure/InteractionContainer/PetDragDrop"), hamster);
		var pet = MinigameRuntimeManager.Current;
		Assert.Equal("Pet", pet.MinigameSettingsInstance.Id);
		Assert.Same(Hamster.AnimalController, pet.Target);
		Assert.Equal("MinigamePet", Menu);

		// Strokes shorter than the pet time do nothing, however many; one as long pleases the hamster and ends
		// the round.
		Hold(hamster, 2f);
		Hold(hamster, 4f);
		Assert.Same(pet, MinigameRuntimeManager.Current);
		Hold(hamster, 5.5f);
		Assert.Equal(satisfaction + 1, Hamster.Satisfaction);
		Assert.Same(pen, MinigameRuntimeManager.Current);
		FrameLoop.Run(0.5f);
		Assert.Equal("MinigameEnclosure", Menu);

		Drag(GameObject.Find("MenuManager/MinigameEnclosure/InteractionContainer/PetDragDrop"), hamster);
		Assert.Equal("Pet", MinigameRuntimeManager.Current.MinigameSettingsInstance.Id);
		Assert.NotSame(pet, MinigameRuntimeManager.Current);
	}

	[Fact]
	public void TheHamstersShowerRunsThroughItsToolsToItsRewardAndBackToThePen()
	{
		AcceptGuest();
		OpenPen();
		var hamster = Hamster.AnimalController.AnimalAgent.gameObject;
		int satisfaction = Hamster.Satisfaction, wealth = Wealth;
		Drag(GameObject.Find("MenuManager/MinigameEnclosure/CustomMinigameButton/CustomMinigameDragDrop"), hamster);
		var shower = MinigameRuntimeManager.Current;
		Assert.Equal("Shower", shower.MinigameSettingsInstance.Id);
		Assert.Equal("MinigameShower", Menu);

		// Each tool in turn, dragged over the hamster for the shower time.
		Assert.False(GameObject.Find("MenuManager/MinigameShower/SoapDragAndDrop").GetComponent<UGUIDragDropItem>().IsDraggable);
		foreach (var tool in new[] { "FirstShower", "Soap", "SecondShower", "Towel" })
		{
			var item = GameObject.Find("MenuManager/MinigameShower/" + tool + "DragAndDrop").GetComponent<UGUIDragDropItem>();
			Assert.True(item.IsDraggable);
			HoldDrag(item.gameObject, hamster);
			Assert.False(item.IsDraggable);
		}
		FrameLoop.Step();
		Assert.Equal(satisfaction + 1, Hamster.Satisfaction);
		Assert.True(Wealth > wealth);
		FrameLoop.Run(0.5f);
		Assert.Equal("MinigameEnclosure", Menu);
		Assert.False(UGUIDragDropItem.IsAnyDrag);
	}

	[Fact]
	public void CatCareTakesTheGlassOnTheCatsEarsThenTheBrushAndItsBackButtonReturnsToThePen()
	{
		AcceptGuest();
		LocalPlayer.Instance.AddCredits(200);
		Program.Tap("World/CatHouse/Enclosure1");
		FrameLoop.Run(0.5f);
		Click("MenuManager/UnlockBuildingDialog/UnlockButton");
		FrameLoop.Run(1f);
		Click("MenuManager/MissionStartDialog/AcceptButton");
		FrameLoop.Run(1f);
		Program.Tap("World/CatHouse/Enclosure1");
		FrameLoop.Run(0.5f);
		var pen = MinigameRuntimeManager.Current;
		var cat = LocalPlayer.Instance.Record.Buildings.FindFirstEnclosure(e => e.Settings.Id == "Cat.Enclosure1").GetAnimal(0).AnimalController.AnimalAgent.gameObject;
		Drag(GameObject.Find("MenuManager/MinigameEnclosure/CustomMinigameButton/CustomMinigameDragDrop"), cat);
		var care = MinigameRuntimeManager.Current;
		Assert.Equal("CatCare", care.MinigameSettingsInstance.Id);
		Assert.Equal("MinigameCatCare", Menu);
		var states = new List<string>();
		care.OnStateEnter += (runtime, state, last) => states.Add(state.UniqueName);

		Drag(GameObject.Find("MenuManager/MinigameCatCare/GlassDragAndDrop"), cat);
		HoldDrag(GameObject.Find("MenuManager/MinigameCatCare/BrushDragAndDrop"), cat);
		Assert.Equal(new[] { "Brush Ready", "Brush Using", "Powder Ready" }, states);

		Click("MenuManager/MinigameCatCare/BackButton");
		FrameLoop.Run(0.5f);
		Assert.Same(pen, MinigameRuntimeManager.Current);
		Assert.Equal("MinigameEnclosure", Menu);
	}

	[Fact]
	public void TheCatHousesStatesGoFromLockedToItsUpgradeBoughtInItsDialogAndComeBackAfterARestart()
	{
		AcceptGuest();
		var house = LocalPlayer.Instance.Record.Buildings.FindFirst(b => b.Settings.Id == "Cat");
		Assert.NotNull(GameObject.Find("World/CatHouse/CatHouseLocked"));
		LocalPlayer.Instance.AddCredits(200);
		Program.Tap("World/CatHouse/Enclosure1");
		FrameLoop.Run(0.5f);
		Click("MenuManager/UnlockBuildingDialog/UnlockButton");
		FrameLoop.Run(1f);
		Click("MenuManager/MissionStartDialog/SkipButton");
		Assert.Null(GameObject.Find("World/CatHouse/CatHouseLocked"));
		Assert.NotNull(GameObject.Find("World/CatHouse/CatHouse0"));
		Assert.Null(GameObject.Find("World/CatHouse/Enclosure1/Scratcher/Scratcher"));

		Program.Tap("World/CatHouse/Enclosure1");
		FrameLoop.Run(0.5f);
		Click("MenuManager/MinigameEnclosure/UpgradeButton");
		FrameLoop.Run(0.5f);
		// The next level's item, its price; bought without the credits, it changes nothing.
		const string item = "MenuManager/UpgradeDialog/ScrollView/LayoutGroup/UpgradeItem[1]/";
		Assert.Equal("Scratching post", ScreenPrinter.Find(item + "TitleText").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal("150", ScreenPrinter.Find(item + "CostsText").GetComponent<UnityEngine.UI.Text>().text);
		Click(ScreenPrinter.Find(item + "UpgradeButton"), 0.5f);
		Assert.True(UIUpgradeDialog.Instance.IsActive);
		Assert.Equal(0, house.GetCurrentLevel());

		LocalPlayer.Instance.AddCredits(150);
		Click(ScreenPrinter.Find(item + "UpgradeButton"));
		FrameLoop.Run(0.5f);
		Assert.False(UIUpgradeDialog.Instance.IsActive);
		Assert.Equal("Scratching post", Text("MenuManager/LevelUpDialog/TitleText"));
		Assert.Equal(0, LocalPlayer.Instance.Record.Credits);
		Assert.Equal(1, house.GetCurrentLevel());
		Assert.NotNull(GameObject.Find("World/CatHouse/CatHouse1"));
		// The upgrade brings the pen's scratcher.
		Assert.NotNull(GameObject.Find("World/CatHouse/Enclosure1/Scratcher/Scratcher"));

		LocalPlayer.Instance.Shutdown();
		Play(1f);
		house = LocalPlayer.Instance.Record.Buildings.FindFirst(b => b.Settings.Id == "Cat");
		Assert.Equal(house.GetUpgradeState(1).GuidHash, house.CurrentStateUniqueHash);
		Assert.NotNull(GameObject.Find("World/CatHouse/CatHouse1"));
		Assert.Null(GameObject.Find("World/CatHouse/CatHouse0"));
		Assert.NotNull(GameObject.Find("World/CatHouse/Enclosure1/Scratcher/Scratcher"));
	}

	[Fact]
	public void APlayedToyShowsItsProgressUntilItsTimeIsUpAndASwipeMovesToTheNextPen()
	{
		AcceptGuest();
		var player = LocalPlayer.Instance;
		var house = Pen.BuildingRecord;
		player.AddCredits(100);
		Assert.Equal(UpgradeError.None, player.UpgradeBuilding(house, house.GetUpgradeState(1)));
		OpenPen();

		// The wheel: the hamster runs in it while the progress dialog fills over the wheel's time.
		Click("World/HamsterHouse/Enclosure1/Wheel");
		FrameLoop.Run(2f);
		Assert.True(UIProgressDialog.Instance.IsActive);
		var bar = GameObject.Find("MenuManager/ProgressDialog/ProgressBar").GetComponent<UnityEngine.UI.Image>();
		Assert.InRange(bar.fillAmount, 0.4f, 0.6f);
		FrameLoop.Run(2.5f);
		Assert.False(UIProgressDialog.Instance.IsActive);

		// A finger swiped to the left over the screen shows the next pen.
		foreach (var x in new[] { 600f, 450f, 300f, 150f })
		{
			UnityEngine.Input.SetTouches(new Touch { fingerId = 0, position = new Vector2(x, 300f), phase = x == 600f ? TouchPhase.Began : TouchPhase.Moved });
			FrameLoop.Step();
		}
		UnityEngine.Input.SetTouches(new Touch { fingerId = 0, position = new Vector2(100f, 300f), phase = TouchPhase.Ended });
		FrameLoop.RunFrames(2);
		UnityEngine.Input.SetTouches();
		Assert.Same(house.FindFirst(e => e.Settings.Id == "Hamster.Enclosure2").Controller, MinigameRuntimeManager.Current.Target);
	}
}
