using System;
using System.Collections.Generic;
using System.IO;
using Host;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Items;
using PetHotel.GameLogic.Minigames;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.Tutorial;
using PetHotel.GameLogic.World.Buildings;
using PetHotel.UI.Dialogs;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>
/// The game's statemachines in the first scene after the main menu's Play: the tutorial that brings the first
/// guest, the minigames the pens and animals start, the buildings' upgrade states and the swipe between pens.
/// </summary>
public class GameStatemachineTests : IDisposable
{
	readonly string folder = Path.Combine(Path.GetTempPath(), "statemachines-" + Guid.NewGuid().ToString("N"));

	public GameStatemachineTests()
	{
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", folder);
		StartGame();
	}

	public void Dispose()
	{
		LocalPlayer.Instance.Shutdown();
		FrameLoop.Reset();
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", null);
		if (Directory.Exists(folder))
			Directory.Delete(folder, true);
	}

	static PointerInputModule Module { get { return UnityEngine.EventSystems.EventSystem.current.GetComponent<PointerInputModule>(); } }

	static EnclosureRecord Pen { get { return LocalPlayer.Instance.Record.Buildings.FindFirstEnclosure(e => e.Settings.Id == "Hamster.Enclosure1"); } }

	static AnimalRecord Hamster { get { return Pen.GetAnimal(0); } }

	static TutorialRuntime Tutorial { get { return UnityEngine.Object.FindObjectOfType<TutorialBehaviour>().Runtime; } }

	/// <summary>The start up to the world: the splash screen, then Play.</summary>
	static void StartGame()
	{
		FrameLoop.Reset();
		FirstScene.Build();
		FrameLoop.Run(3.5f);
		Click("MenuManager/MainMenu/PlayButton");
		FrameLoop.Run(1f);
	}

	static void Click(string path)
	{
		Click(GameObject.Find(path));
	}

	static void Click(GameObject target)
	{
		Module.Click(target);
		FrameLoop.Step();
	}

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

	static string Menu { get { return elbeRo.UI.Menu.MenuManager.Instance.CurrentMenu.name; } }

	static string Text(string path)
	{
		return GameObject.Find(path).GetComponent<UnityEngine.UI.Text>().text;
	}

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
		Drag("MenuManager/MinigameEnclosure/FoodDragDrop", "World/HamsterHouse/Enclosure1/FoodBowl");
		Assert.Equal(new[] { "Feeding", "Water" }, steps.GetRange(3, 2));

		LocalPlayer.Instance.Shutdown();
		StartGame();
		Assert.Equal("Your guest has arrived! Tap the pen to look after it.", Text("MenuManager/TutorialMessage/MessageText"));
		Assert.True(UITutorialFinger.Instance.IsActive);
		OpenPen();
		Drag("MenuManager/MinigameEnclosure/WaterDragDrop", "World/HamsterHouse/Enclosure1/WaterBowl");
		Assert.Equal(50, LocalPlayer.Instance.Record.Credits);
		Assert.Equal(Tutorial.Statemachine.FindStateByName("Done").GuidHash, Tutorial.Record.CurrentStateUniqueHash);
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
		int food = player.GetNumberOfItems(Pen.Settings.FoodItem), treats = player.GetNumberOfItems(Pen.Settings.TreatItem);
		Drag("MenuManager/MinigameEnclosure/FoodDragDrop", "World/HamsterHouse/Enclosure1/FoodBowl");
		Drag("MenuManager/MinigameEnclosure/WaterDragDrop", "World/HamsterHouse/Enclosure1/WaterBowl");
		Drag("MenuManager/MinigameEnclosure/CleanDragDrop", "World/HamsterHouse/Enclosure1/Dirt");
		Assert.Equal(BowlState.Filled, Pen.FoodBowlState);
		Assert.Equal(BowlState.Filled, Pen.WaterBowlState);
		Assert.False(Pen.IsDirty);
		Assert.Equal(food - 1, player.GetNumberOfItems(Pen.Settings.FoodItem));

		// The hamster reacts to a touch, and takes a treat dropped on it.
		var hamster = Hamster.AnimalController.AnimalAgent;
		Click(hamster.gameObject);
		Assert.True(hamster.GetComponent<Animator>().GetBool("React"));
		Drag(GameObject.Find("MenuManager/MinigameEnclosure/TreatDragDrop"), hamster.gameObject);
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
		Drag(GameObject.Find("MenuManager/MinigameEnclosure/PetDragDrop"), hamster);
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

		Drag(GameObject.Find("MenuManager/MinigameEnclosure/PetDragDrop"), hamster);
		Assert.Equal("Pet", MinigameRuntimeManager.Current.MinigameSettingsInstance.Id);
		Assert.NotSame(pet, MinigameRuntimeManager.Current);
	}
}
