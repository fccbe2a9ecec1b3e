using Host;
using PetHotel.Camera;
using PetHotel.GameLogic.Items;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.Quests;
using PetHotel.GameLogic.Quests.Records;
using PetHotel.GameLogic.World;
using PetHotel.GameLogic.World.Buildings;
using UnityEngine;
using Xunit;

/// <summary>
/// The hotel's world in the first scene as the start builds it, after the main menu's Play: collectibles, a quest's
/// goal and the camera, driven by taps, touches and the player's own calls.
/// </summary>
public class WorldTests : SceneTest
{
	public WorldTests()
	{
		Play(2f);
	}

	static LocalPlayer Player { get { return LocalPlayer.Instance; } }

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
		Program.Tap(collectible.name);
		Assert.Empty(Player.Record.Collectibles);
		Assert.False(collectible.gameObject.activeSelf);
		Assert.Equal(1, Player.Record.NumCollectedItems);
		if (item.GetComponent<CoinComponent>())
			Assert.Equal(credits + item.Price * record.ItemRecord.Count, Player.Record.Credits);
		else
			Assert.Equal(items + record.ItemRecord.Count, Player.GetNumberOfItems(item));
	}

	[Fact]
	public void TheSatisfactionGoalCountsAContentPenOnce()
	{
		var quest = new QuestRecord(Resources.Load<QuestSettings>("Data/Quests/Content"));
		Assert.True(Player.AcceptQuest(quest));
		Assert.Equal("Make the guests of 2 pens content (satisfaction 3).", quest.GetLocalizedDescription());
		// The tutorial's first guest, accepted.
		var pen = Building("Hamster").FindFirst(e => e.IsUnlocked);
		Click("MenuManager/MissionStartDialog/AcceptButton", 1f);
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
		// The camera looks at the middle of the hotel from a quarter of the way between 14 and 32 units.
		var camera = CameraController.Instance.Camera;
		var centre = new Vector3(0.5f, 0.5f, 0f);
		var start = Floor(camera.ViewportPointToRay(centre));
		Assert.InRange(start.magnitude, 0f, 0.1f);

		// The floor follows the finger: dragged left, the view moves right, until its edge meets the bounds.
		Drag(-400f);
		Assert.Equal(8f, Floor(camera.ViewportPointToRay(centre)).x, 0);
		Drag(-4000f);
		Assert.Equal(45f, Floor(camera.ViewportPointToRay(new Vector3(1f, 1f, 1f))).x, 1);

		// The wheel zooms out: by 0.15 of the way.
		Assert.Equal(18.5f, Vector3.Distance(camera.transform.position, Floor(camera.ViewportPointToRay(centre))), 1);
		UnityEngine.Input.mouseScrollDelta = new Vector2(0f, -3f);
		FrameLoop.Step();
		UnityEngine.Input.mouseScrollDelta = Vector2.zero;
		FrameLoop.Run(2f);
		Assert.Equal(21.2f, Vector3.Distance(camera.transform.position, Floor(camera.ViewportPointToRay(centre))), 1);

		// Focused, the pen comes to rest at the hotspot of the view, seen from the same zoom.
		var pen = GameObject.Find("World/CatHouse/Enclosure1").transform;
		CameraController.Instance.FocusObject(pen, hotspot: new Vector2(0.5f, 0.3f));
		FrameLoop.Run(3f);
		var view = camera.WorldToViewportPoint(pen.position);
		Assert.Equal(0.5f, view.x, 2);
		Assert.Equal(0.3f, view.y, 1);
		Assert.Equal(21.2f, Vector3.Distance(camera.transform.position, Floor(camera.ViewportPointToRay(centre))), 1);
	}

	[Fact]
	public void AFingerLeftDownAfterAPinchDoesNotPanTheView()
	{
		var camera = CameraController.Instance.Camera;
		var centre = new Vector3(0.5f, 0.5f, 0f);
		var first = new Vector2(960f, 540f);
		var second = new Vector2(1200f, 540f);
		Touch(first, TouchPhase.Began);
		UnityEngine.Input.SetTouches(new Touch { fingerId = 0, position = first, phase = TouchPhase.Stationary }, new Touch { fingerId = 1, position = second, phase = TouchPhase.Began });
		FrameLoop.Step();
		for (int i = 1; i <= 10; i++)
		{
			UnityEngine.Input.SetTouches(new Touch { fingerId = 0, position = first - new Vector2(40f * i, 0f), phase = TouchPhase.Moved }, new Touch { fingerId = 1, position = second, phase = TouchPhase.Stationary });
			FrameLoop.Step();
		}
		first -= new Vector2(400f, 0f);
		UnityEngine.Input.SetTouches(new Touch { fingerId = 0, position = first, phase = TouchPhase.Stationary }, new Touch { fingerId = 1, position = second, phase = TouchPhase.Ended });
		FrameLoop.Step();
		Touch(first, TouchPhase.Stationary);
		FrameLoop.Run(2f);
		float x = Floor(camera.ViewportPointToRay(centre)).x;

		// The finger still down moves a little: the pinch ended its drag, so the view stays.
		Touch(first - new Vector2(10f, 0f), TouchPhase.Moved);
		Touch(first - new Vector2(10f, 0f), TouchPhase.Ended);
		UnityEngine.Input.SetTouches();
		FrameLoop.Run(2f);
		Assert.Equal(x, Floor(camera.ViewportPointToRay(centre)).x, 1);
	}

	[Fact]
	public void ATimedMoveCutShortByAMoveOrAFocusGivesTheCameraBackToInput()
	{
		var controller = CameraController.Instance;
		var flags = controller.Flag;
		var pose = controller.InitialState;
		controller.Move(pose.position + new Vector3(5f, 0f, 0f), pose.rotation, 1f);
		FrameLoop.Run(0.5f);
		controller.Move(pose.position, pose.rotation, 1f);
		FrameLoop.Run(2f);
		Assert.Equal(flags, controller.Flag);

		controller.Move(pose.position + new Vector3(5f, 0f, 0f), pose.rotation, 1f);
		FrameLoop.Run(0.5f);
		bool focused = false;
		controller.FocusObject(GameObject.Find("World/CatHouse/Enclosure1").transform, completed: () => focused = true);
		FrameLoop.Run(3f);
		Assert.True(focused);
		Assert.Equal(flags, controller.Flag);
	}
}
