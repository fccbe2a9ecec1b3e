// The world's part of the first scene: the objects the game's logic finds there. The player is loaded by the
// main menu's Play button (LocalPlayer.Load), as in the game.
using System.Collections.Generic;
using System.Linq;
using elbeRo.Database;
using PetHotel.Platform.Ads;
using PetHotel.Platform.Social.Achievements;
using UnityEngine;

namespace Host
{
	public static class WorldScene
	{
		/// <summary>The databases the Data object holds, as Resources paths.</summary>
		static readonly string[] Databases = { "Data/Items", "Data/Animals", "Data/Owners", "Data/Missions" };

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
	}
}
