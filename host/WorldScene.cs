// The world's part of the first scene: the objects the game's logic finds there. The player is loaded by the
// main menu's Play button (LocalPlayer.Load), as in the game.
using System.Collections.Generic;
using System.Linq;
using elbeRo.Database;
using PetHotel.Camera;
using PetHotel.GameLogic.World;
using PetHotel.GameLogic.World.Buildings;
using PetHotel.Platform.Ads;
using PetHotel.Platform.Social.Achievements;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Host
{
	public static class WorldScene
	{
		/// <summary>The databases the Data object holds, as Resources paths.</summary>
		static readonly string[] Databases = { "Data/Items", "Data/Animals", "Data/Owners", "Data/Missions", "Data/Buildings", "Data/Quests", "Data/IAP", "Data/Minigames", "Data/Tutorials" };

		public static void Build()
		{
			var data = Scene.Root("Data");
			Scene.Add<Data>(data, "databases", Databases.Select(path => Resources.Load<AbstractDatabase>(path)).ToList());

			// The platform managers the player reports to: achievements (signed out here) and ads.
			var achievements = Scene.Root("AchievementsManager");
			Scene.Add<AchievementsManager>(achievements, "achievements", Resources.LoadAll<AchievementSettings>("Achievements"));
			var ads = Scene.Root("SupersonicManager");
			Scene.Add<SupersonicManager>(ads, "useRewardedVideos", true, "useInterstitials", true);

			Scene.Activate(data, achievements, ads);
		}

		/// <summary>
		/// The hotel: a building a BuildingSettings of Data/Buildings, each pen with its bowls, dirt, camera point,
		/// spawnpoints and toys; the bathroom, the world's bounds, the collectibles' spawnpoints and the main camera
		/// with its CameraController. Spawnpoints keep the ids a scene saves with them.
		/// </summary>
		public static void BuildHotel()
		{
			var world = Scene.Root("World");
			Scene.Add<WorldBounds>(world, "bounds", new Rect(-45f, -35f, 90f, 70f));
			var buildings = Resources.Load<AbstractDatabase>("Data/Buildings") as IEnumerable<BuildingSettings>;
			int index = 0;
			foreach (var settings in buildings)
				Building(world, settings, new Vector3(index++ * 12f - 6f, 0f, 4f));
			var bathroom = Scene.Child(world, "Bathroom");
			bathroom.transform.position = new Vector3(0f, 0f, 10f);
			Scene.Add<Bathroom>(bathroom, "spawnpoint", Spawnpoint("Bathroom", Vector3.zero));
			Scene.Add<CollectiblesManager>(Scene.Child(world, "CollectiblesManager"), "spawnpoints", new[]
			{
				Spawnpoint("Collectible1", new Vector3(-4f, 0f, -3f)), Spawnpoint("Collectible2", new Vector3(0f, 0f, -4f)),
				Spawnpoint("Collectible3", new Vector3(4f, 0f, -3f)),
			});

			var camera = Scene.Root("Main Camera");
			camera.tag = "MainCamera";
			camera.transform.position = new Vector3(0f, 16f, -9.25f);
			camera.transform.rotation = Quaternion.Euler(60f, 0f, 0f);
			// Everything but the UI layer (5), which the screens' canvas draws.
			Scene.Add<Camera>(camera).cullingMask = ~(1 << 5);
			Scene.Add<PhysicsRaycaster>(camera);
			Scene.Add<CameraController>(camera);
			Scene.Activate(world, camera);
		}

		static void Building(GameObject world, BuildingSettings settings, Vector3 position)
		{
			var building = Scene.Child(world, settings.Id + "House");
			building.transform.position = position;
			var house = Scene.Add<BoxCollider>(building);
			house.center = new Vector3(0f, 1f, 3f);
			house.size = new Vector3(10f, 2f, 2f);
			for (int i = 0; i < settings.Enclosures.Count; i++)
				Enclosure(building, settings.Enclosures[i], new Vector3((i - (settings.Enclosures.Count - 1) * 0.5f) * 4f, 0f, 0f));
			Scene.Add<DefaultBuilding>(building, "settings", settings);
		}

		static void Enclosure(GameObject building, EnclosureSettings settings, Vector3 position)
		{
			var pen = Scene.Child(building, settings.name);
			pen.transform.localPosition = position;
			Scene.Add<BoxCollider>(pen).size = new Vector3(3f, 1f, 3f);
			var dirt = Scene.Child(pen, "Dirt");
			Scene.Add<Animator>(dirt).runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Data/Buildings/Animators/Dirt");
			Scene.Add<Dirt>(dirt);
			var view = Scene.Child(pen, "Camerapoint");
			view.transform.localPosition = new Vector3(0f, 8f, -4.6f);
			var camerapoint = Scene.Add<Camerapoint>(view, "target", pen.transform);
			foreach (var toy in settings.InteractableObjects)
				Scene.Add<InteractableObject>(Scene.Child(pen, toy.name), "settings", toy, "camerapoint", camerapoint,
					"useSpawnpoint", true, "spawnpoint", Spawnpoint(settings.Id + "." + toy.name, new Vector3(1f, 0f, 1f)));
			Scene.Add<Enclosure>(pen, "foodBowl", Bowl(pen, "FoodBowl", DragTargetType.Food, -1f), "waterBowl", Bowl(pen, "WaterBowl", DragTargetType.Water, 1f),
				"dirt", dirt, "dirtState", "Dirty", "cleanState", "Clean", "dirtTrigger", "Dirty", "cleanTrigger", "Clean",
				"enclosureCamera", camerapoint, "settings", settings, "spawnpoints", new[]
				{
					Spawnpoint(settings.Id + ".Spawnpoint1", new Vector3(-0.5f, 0f, 0.5f)), Spawnpoint(settings.Id + ".Spawnpoint2", new Vector3(0.5f, 0f, -0.5f)),
				});
		}

		static Bowl Bowl(GameObject pen, string name, DragTargetType target, float x)
		{
			var bowl = Scene.Child(pen, name);
			bowl.transform.localPosition = new Vector3(x, 0f, -1f);
			return Scene.Add<Bowl>(bowl, "dragTarget", target, "model", Resources.Load<GameObject>("Data/Buildings/Models/Bowl"),
				"emptyState", "Empty", "halfFilledState", "HalfFilled", "filledState", "Filled",
				"emptyTrigger", "Empty", "halfFilledTrigger", "HalfFilled", "filledTrigger", "Filled");
		}

		static Spawnpoint Spawnpoint(string id, Vector3 position)
		{
			var spawnpoint = new Spawnpoint { position = position };
			Scene.Set(spawnpoint, "guid", id);
			return spawnpoint;
		}
	}
}
