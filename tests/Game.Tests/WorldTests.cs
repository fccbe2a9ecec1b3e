using System;
using System.IO;
using elbeRo.UI.Menu;
using Host;
using PetHotel.Camera;
using PetHotel.GameLogic.Items;
using PetHotel.GameLogic.Minigames;
using PetHotel.GameLogic.Tutorial;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.Quests;
using PetHotel.GameLogic.Quests.Records;
using PetHotel.GameLogic.World;
using PetHotel.GameLogic.World.Buildings;
using PetHotel.UI.Dialogs;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>
/// The hotel's world in the first scene as the start builds it, after the main menu's Play: buildings, quests,
/// collectibles and the camera, driven by taps, touches and the player's own calls.
/// </summary>
public class WorldTests : IDisposable
{
	readonly string folder = Path.Combine(Path.GetTempPath(), "world-" + Guid.NewGuid().ToString("N"));

	public WorldTests()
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

	static LocalPlayer Player { get { return LocalPlayer.Instance; } }

	/// <summary>The start up to the world: the splash screen, then Play.</summary>
	static void StartGame()
	{
		FrameLoop.Reset();
		FirstScene.Build();
		FrameLoop.Run(3.5f);
		Click("MenuManager/MainMenu/PlayButton");
		FrameLoop.Run(2f);
	}

	static void Click(string path)
	{
		UnityEngine.EventSystems.EventSystem.current.GetComponent<PointerInputModule>().Click(GameObject.Find(path));
		FrameLoop.Step();
	}

	static BuildingRecord Building(string id)
	{
		return Player.Record.Buildings.FindFirst(b => b.Settings.Id == id);
	}

	static void Touch(Vector2 position, TouchPhase phase)
	{
		UnityEngine.Input.SetTouches(new Touch { fingerId = 0, position = position, phase = phase });
		FrameLoop.Step();
	}

	[Fact]
	public void ATapOnALockedPenOffersItsBuildingAndUnlockingOpensIt()
	{
		Player.AddCredits(250);
		Assert.Null(GameObject.Find("World/CatHouse/Enclosure1/FoodBowl"));
		Assert.NotNull(GameObject.Find("World/CatHouse/CatHouseLocked"));
		Assert.Equal("World/CatHouse/Enclosure1", "World/CatHouse/" + Program.Tap("World/CatHouse/Enclosure1").name);
		FrameLoop.Run(0.5f);
		Assert.True(UIUnlockBuildingDialog.Instance.IsActive);
		Assert.Equal("200", GameObject.Find("MenuManager/UnlockBuildingDialog/SoftCurrencyText").GetComponent<UnityEngine.UI.Text>().text);

		Click("MenuManager/UnlockBuildingDialog/UnlockButton");
		FrameLoop.Run(1f);
		Assert.True(Building("Cat").IsUnlocked);
		Assert.Equal(50, Player.Record.Credits);
		Assert.NotNull(GameObject.Find("World/CatHouse/Enclosure1/FoodBowl"));
		Assert.NotNull(GameObject.Find("World/CatHouse/CatHouse0"));
		// The unlocked pen asks for its first guests.
		Assert.True(UIMissionStartDialog.Instance.IsActive);
	}

	[Fact]
	public void ATapOnAnOpenPenStartsItsMinigame()
	{
		Program.Tap("World/HamsterHouse/Enclosure1");
		FrameLoop.Run(1f);
		var runtime = MinigameRuntimeManager.Current;
		Assert.Equal("Enclosure", runtime.MinigameSettingsInstance.Id);
		Assert.Same(Building("Hamster").FindFirst(e => e.Settings.Id == "Hamster.Enclosure1").Controller, runtime.Target);
		Assert.Equal("MinigameEnclosure", MenuManager.Instance.CurrentMenu.name);
	}

	[Fact]
	public void AnUpgradeTakesItsCostsAndItsStateOpensTheNextPenAcrossARestart()
	{
		var hamster = Building("Hamster");
		var level1 = hamster.GetUpgradeState(1);
		Assert.Equal(UpgradeError.NotEnoughCredits, Player.UpgradeBuilding(hamster, level1));
		Assert.False(hamster.FindFirst(e => e.Settings.Id == "Hamster.Enclosure2").IsUnlocked);
		Assert.Null(GameObject.Find("World/HamsterHouse/Enclosure2/FoodBowl"));

		Player.AddCredits(120);
		Assert.Equal(UpgradeError.None, Player.UpgradeBuilding(hamster, level1));
		FrameLoop.Step();
		Assert.Equal(20, Player.Record.Credits);
		Assert.Equal(1, hamster.GetCurrentLevel());
		Assert.True(hamster.FindFirst(e => e.Settings.Id == "Hamster.Enclosure2").IsUnlocked);
		Assert.True(GameObject.Find("World/HamsterHouse/Enclosure2/FoodBowl"));
		Assert.NotNull(GameObject.Find("World/HamsterHouse/HamsterHouse1"));

		LocalPlayer.Instance.Shutdown();
		StartGame();
		Assert.Equal(1, Building("Hamster").GetCurrentLevel());
		Assert.NotNull(GameObject.Find("World/HamsterHouse/HamsterHouse1"));
		Assert.True(GameObject.Find("World/HamsterHouse/Enclosure2/WaterBowl"));
	}

	/// <summary>Taps the first collectible in the world; returns what it held.</summary>
	static CollectibleRecord TapCollectible()
	{
		var collectible = UnityEngine.Object.FindObjectOfType<Collectible>();
		var record = collectible.CollectibleRecord;
		Program.Tap(collectible.name);
		return record;
	}

	[Fact]
	public void ACollectibleSpawnsOnAFreeSpawnpointAndATapCollectsIt()
	{
		// A new player's first collectible is due at once.
		var collectible = UnityEngine.Object.FindObjectOfType<Collectible>();
		var record = collectible.CollectibleRecord;
		Spawnpoint spawnpoint;
		Assert.True(CollectiblesManager.Instance.TryGetSpawnpoint(record.SpawnpointSettingsId, out spawnpoint));
		Assert.Equal(spawnpoint.position, collectible.transform.position);
		Assert.Same(record, Assert.Single(Player.Record.Collectibles));

		var item = record.ItemRecord.ItemSettings;
		int credits = Player.Record.Credits, items = Player.GetNumberOfItems(item);
		Assert.Same(record, TapCollectible());
		Assert.Empty(Player.Record.Collectibles);
		Assert.False(collectible.gameObject.activeSelf);
		Assert.Equal(1, Player.Record.NumCollectedItems);
		if (item.GetComponent<CoinComponent>())
			Assert.Equal(credits + item.Price * record.ItemRecord.Count, Player.Record.Credits);
		else
			Assert.Equal(items + record.ItemRecord.Count, Player.GetNumberOfItems(item));
	}

	[Fact]
	public void AQuestChainCountsItsGoalShowsItsTokensAndPaysOutBeforeTheNextQuest()
	{
		// As the tutorial's StartAllQuestChains action does.
		QuestManager.StartAllQuestChains(Player);
		var quest = Assert.Single(Player.Record.Quests);
		Assert.Equal("Collect 3 items around the hotel (0/3).", quest.GetLocalizedDescription());

		for (int i = 0; i < 3; i++)
		{
			TapCollectible();
			Player.Record.NextCollectibleSpawn = DateTime.Now;
			FrameLoop.Step();
		}
		Assert.True(quest.GetIsSucceeded());
		Assert.Equal("Collect 3 items around the hotel (3/3).", quest.GetLocalizedDescription());

		int credits = Player.Record.Credits, treats = Player.GetNumberOfItems(Resources.Load<ItemSettings>("Data/Items/RodentTreat"));
		Assert.True(Player.FinishQuest(quest));
		Assert.Equal(credits + 50, Player.Record.Credits);
		Assert.Equal(treats + 1, Player.GetNumberOfItems(Resources.Load<ItemSettings>("Data/Items/RodentTreat")));
		var next = Assert.Single(Player.Record.Quests);
		Assert.Equal("Builder", next.GetLocalizedName());
		Assert.Equal("Upgrade the hamster house to level 1.", next.GetLocalizedDescription());
	}

	[Fact]
	public void TheSatisfactionGoalCountsAContentPenOnce()
	{
		var quest = new QuestRecord(Resources.Load<QuestSettings>("Data/Quests/Content"));
		Assert.True(Player.AcceptQuest(quest));
		Assert.Equal("Make the guests of 2 pens content (satisfaction 3).", quest.GetLocalizedDescription());
		// The tutorial's first guest, accepted.
		var pen = Building("Hamster").FindFirst(e => e.IsUnlocked);
		Click("MenuManager/MissionStartDialog/AcceptButton");
		FrameLoop.Run(1f);
		Assert.False(pen.IsEmpty);

		// Up to the top, one down and up again: the pen is content more than once.
		foreach (var points in new[] { 1, 1, 1, -1, 1 })
			Player.AddRemoveSatisfaction(pen, points);
		Assert.Equal(4, pen.GetAverageSatisfaction());
		QuestGoalRecord goal;
		Assert.True(quest.TryGetGoalRecord(quest.Settings.Goals[0], out goal));
		Assert.Equal(1, goal.Progress);
		Assert.False(quest.GetIsSucceeded());
	}

	[Fact]
	public void TheTutorialFollowsThePlayersStepsAndResumesAtItsLastSavedStep()
	{
		var tutorial = UnityEngine.Object.FindObjectOfType<TutorialBehaviour>();
		string step = null;
		tutorial.Runtime.OnStateEnter += (runtime, state, last) => step = state.UniqueName;
		Click("MenuManager/MissionStartDialog/AcceptButton");
		FrameLoop.Run(1f);
		Assert.Equal("Open Enclosure", step);
		Program.Tap("World/HamsterHouse/Enclosure1");
		FrameLoop.Run(1f);
		Assert.Equal("Feed", step);

		// Only the steps marked saved are kept: a restart resumes at the pen, with no guest offered again.
		Player.Shutdown();
		StartGame();
		tutorial = UnityEngine.Object.FindObjectOfType<TutorialBehaviour>();
		Assert.Equal("Open Enclosure", tutorial.Runtime.Statemachine.FindNode(tutorial.Record.CurrentStateUniqueHash).UniqueName);
		Assert.False(UIMissionStartDialog.Instance.IsActive);
		Assert.True(UITutorialMessage.Instance.IsActive);
	}

	/// <summary>Where a ray of the camera meets the floor.</summary>
	static Vector3 Floor(Ray ray)
	{
		float distance;
		new Plane(Vector3.up, 0f).Raycast(ray, out distance);
		return ray.GetPoint(distance);
	}

	static void Drag(float pixels)
	{
		var start = new Vector2(960f, 540f);
		Touch(start, TouchPhase.Began);
		for (int i = 1; i <= 10; i++)
			Touch(start + new Vector2(pixels * i / 10f, 0f), TouchPhase.Moved);
		Touch(start + new Vector2(pixels, 0f), TouchPhase.Ended);
		UnityEngine.Input.SetTouches();
		FrameLoop.Run(2f);
	}

	[Fact]
	public void TheCameraPansZoomsAndFocusesWithinTheWorldBounds()
	{
		// The tutorial has brought the camera to the hamsters' first pen, zoomed in all the way (14 units).
		var camera = CameraController.Instance.Camera;
		var centre = new Vector3(0.5f, 0.5f, 0f);
		var start = Floor(camera.ViewportPointToRay(centre));
		Assert.Equal(-8f, start.x, 1);

		// The floor follows the finger: dragged left, the view moves right, until its edge meets the bounds.
		Drag(-400f);
		Assert.InRange(Floor(camera.ViewportPointToRay(centre)).x - start.x, 5f, 7f);
		Drag(-4000f);
		Assert.Equal(45f, Floor(camera.ViewportPointToRay(new Vector3(1f, 1f, 1f))).x, 1);

		// The wheel zooms out: from 14 units to 0.15 of the way to 32.
		Assert.Equal(14f, Vector3.Distance(camera.transform.position, Floor(camera.ViewportPointToRay(centre))), 1);
		UnityEngine.Input.mouseScrollDelta = new Vector2(0f, -3f);
		FrameLoop.Step();
		UnityEngine.Input.mouseScrollDelta = Vector2.zero;
		FrameLoop.Run(2f);
		Assert.Equal(16.7f, Vector3.Distance(camera.transform.position, Floor(camera.ViewportPointToRay(centre))), 1);

		// Focused, the pen comes to rest at the hotspot of the view, seen from the same zoom.
		var pen = GameObject.Find("World/CatHouse/Enclosure1").transform;
		CameraController.Instance.FocusObject(pen, hotspot: new Vector2(0.5f, 0.3f));
		FrameLoop.Run(3f);
		var view = camera.WorldToViewportPoint(pen.position);
		Assert.Equal(0.5f, view.x, 2);
		Assert.Equal(0.3f, view.y, 1);
		Assert.Equal(16.7f, Vector3.Distance(camera.transform.position, Floor(camera.ViewportPointToRay(centre))), 1);
	}
}
