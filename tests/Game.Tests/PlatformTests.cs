/*
 * Tests the platform services through the game's own managers: rewarded videos, achievement
 * tracking and reporting, sign-in, cloud save and the share buttons. Each test sets static
 * switches on the platform classes before starting a manager, because the managers read them as
 * they start. StartAds and StartAchievements build a root object, add the manager with its fields
 * set, activate it and advance frames so its start code runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using Host;
using PetHotel.GameLogic.Agent;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.World.Buildings;
using PetHotel.Platform;
using PetHotel.Platform.Ads;
using PetHotel.Platform.Social.Achievements;
using UnityEngine;
using Xunit;

/// <summary>
/// The platform services through the game's own managers, over the SDK stand-ins: rewarded videos, achievements, cloud
/// save and sign-in, and the share buttons.
/// </summary>
public class PlatformTests : SceneTest
{
	public PlatformTests()
	{
		// xUnit makes a new instance for every test, so each one starts with Play Games configured
		// with saved games enabled.
		PlayGamesPlatform.InitializeInstance(new PlayGamesClientConfiguration.Builder().EnableSavedGames().Build());
	}

	static SupersonicManager StartAds()
	{
		var go = Scene.Root("SupersonicManager");
		var ads = Scene.Add<SupersonicManager>(go, "useRewardedVideos", true, "useInterstitials", true);
		Scene.Activate(go);
		// Two frames let the manager start and query video availability.
		FrameLoop.RunFrames(2);
		return ads;
	}

	static AchievementsManager StartAchievements()
	{
		var go = Scene.Root("AchievementsManager");
		var manager = Scene.Add<AchievementsManager>(go, "achievements", Resources.LoadAll<AchievementSettings>("Achievements"));
		Scene.Activate(go);
		FrameLoop.Step();
		return manager;
	}

	#region Ads

	[Fact]
	public void RewardedVideoPaysOnlyWhenWatchedToTheEnd()
	{
		IronSource.RewardedVideoAvailable = true;
		IronSource.WatchesVideoToEnd = true;
		var ads = StartAds();
		Assert.True(ads.RewardedVideoAvailable);

		// As the mission finish dialog's bonus button: the reward is doubled when the callback says watched.
		var results = new List<bool>();
		// The callback gets true only when the video was watched to the end; six frames let each
		// video finish.
		ads.ShowRewardedVideo("DefaultRewardedVideo", results.Add);
		FrameLoop.RunFrames(6);

		IronSource.WatchesVideoToEnd = false;
		ads.ShowRewardedVideo("DefaultRewardedVideo", results.Add);
		FrameLoop.RunFrames(6);
		Assert.Equal(new[] { true, false }, results);

		IronSource.RewardedVideoAvailable = false;
		// One frame lets the manager notice the lost availability; the third call then answers
		// false at once, without any frames.
		FrameLoop.Step();
		Assert.False(ads.RewardedVideoAvailable);
		ads.ShowRewardedVideo("DefaultRewardedVideo", results.Add);
		Assert.Equal(new[] { true, false, false }, results);
	}

	#endregion

	#region Achievements, sign-in and cloud save

	[Fact]
	public void AchievementsTheLocalPlayerTracksAreReportedWhenComplete()
	{
		// Sign-in has to succeed before Play so that the manager is authenticated and reports
		// completed achievements.
		PlayGamesPlatform.SignInSucceeds = true;
		Play(3f);
		var manager = AchievementsManager.Instance;
		Assert.True(manager.IsAuthenticated);

		// Each day's empty bowl filled counts towards the water achievement; unlocking the cat house completes its own.
		var pen = BuildingManager.FindFirstEnclosure(e => e.Record.IsUnlocked).Record;
		// The bowl is reset to empty before each call, so all ten calls count as fills, and only
		// the tenth completes Water.
		for (int i = 0; i < 10; i++)
		{
			Assert.False(manager.HasUnlockedAchievement("Water"));
			pen.WaterBowlState = BowlState.Empty;
			Assert.True(LocalPlayer.Instance.GiveWater(pen));
		}
		LocalPlayer.Instance.UnlockBuildings(AnimalType.Cat);
		Assert.True(manager.HasUnlockedAchievement("UnlockCat"));
		Assert.False(manager.HasUnlockedAchievement("UnlockDog"));

		UnityEngine.SocialPlatforms.IAchievement[] reported = null;
		// The callback runs before the call returns here, so reported is already set on the next
		// line.
		Social.LoadAchievements(a => reported = a);
		Assert.Equal(new[] { "UnlockCat", "Water" }, reported.Where(a => a.completed).Select(a => a.id).OrderBy(id => id));
	}

	[Fact]
	public void RefusedSignInKeepsAchievementsUntilTheNextSignIn()
	{
		PlayGamesPlatform.SignInSucceeds = false;
		int signIns = 0;
		Action counter = () => signIns++;
		AchievementsManager.OnAuthenticated += counter;
		try
		{
			var manager = StartAchievements();
			Assert.False(manager.IsAuthenticated);
			// Ten tracks of 1 complete Food while no one is signed in, so its report stays
			// pending.
			for (int i = 0; i < 10; i++)
				AchievementsManager.TrackAchievement("Food", 1f);
			var food = (AchievementSettings)manager.GetAchievement(a => a.AchievementsId == "Food");
			Assert.True(food.IsCompleted);
			Assert.True(food.IsReportPending);

			// The step lets Destroy take effect before a new manager starts and signs in.
			UnityEngine.Object.Destroy(manager.gameObject);
			FrameLoop.Step();
			PlayGamesPlatform.SignInSucceeds = true;
			manager = StartAchievements();
			Assert.True(manager.IsAuthenticated);
			Assert.Equal(1, signIns);
			// The settings object loaded from Resources is the same one, so the new manager's
			// report clears its pending flag.
			Assert.False(food.IsReportPending);
			UnityEngine.SocialPlatforms.IAchievement[] reported = null;
			Social.LoadAchievements(a => reported = a);
			Assert.Contains(reported, a => a.id == "Food" && a.completed);
		}
		finally
		{
			AchievementsManager.OnAuthenticated -= counter;
		}
	}

	[Fact]
	public void CloudSaveKeepsThePlayerRecordInTheSavedGame()
	{
		// Its first use enables Play Games' saved games; they answer only once signed in.
		CloudSave.DeleteAll();
		PlayGamesPlatform.SignInSucceeds = true;
		StartAchievements();

		var record = new PlayerRecord("Anna", Gender.Female, 250);
		CloudSave.SavePlayerRecord("PlayerRecord", record);
		Assert.True(File.Exists(Path.Combine(folder, "PlayGamesSavedGames", "PetHotel.sav")));
		CloudSave.LoadPlayerRecord("PlayerRecord");
		var loaded = CloudSave.GetPlayerRecord("PlayerRecord");
		// The record comes back as a new object that carries the saved credits.
		Assert.NotSame(record, loaded);
		Assert.Equal(250, loaded.Credits);
	}

	#endregion

	[Fact]
	public void TheMainMenusShareButtonsHideThemselves()
	{
		// 3.5 seconds bring the main menu up, where both share buttons are expected to be
		// inactive.
		Start(3.5f);
		var menu = GameObject.Find("MenuManager/MainMenu").transform;
		Assert.False(menu.Find("ShareFacebookButton").gameObject.activeSelf);
		Assert.False(menu.Find("ShareTwitterButton").gameObject.activeSelf);
	}
}
