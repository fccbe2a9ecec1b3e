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
		Module.Drag(GameObject.Find(from), GameObject.Find(to));
		FrameLoop.Step();
	}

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
}
