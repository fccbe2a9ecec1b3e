using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using elbeRo.IAP;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using Host;
using PetHotel.Platform.Ads;
using PetHotel.Platform.Social.Achievements;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>
/// The platform services through the game's own managers, over the SDK stand-ins: ads, billing, achievements and
/// sign-in, and the share buttons.
/// </summary>
public class PlatformTests : IDisposable
{
	readonly string folder = Path.Combine(Path.GetTempPath(), "platform-" + Guid.NewGuid().ToString("N"));

	public PlatformTests()
	{
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", folder);
		FrameLoop.Reset();
		PlayGamesPlatform.InitializeInstance(new PlayGamesClientConfiguration.Builder().Build());
		// The game's IAP manager, once made by an earlier scene, reads the Data object on every purchase.
		Scene.Activate(Scene.Add<elbeRo.Database.Data>(Scene.Root("Data")).gameObject);
	}

	public void Dispose()
	{
		FrameLoop.Reset();
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", null);
		if (Directory.Exists(folder))
			Directory.Delete(folder, true);
	}

	static SupersonicManager StartAds()
	{
		var go = Scene.Root("SupersonicManager");
		var ads = Scene.Add<SupersonicManager>(go, "useRewardedVideos", true, "useInterstitials", true);
		Scene.Activate(go);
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
		ads.ShowRewardedVideo("DefaultRewardedVideo", results.Add);
		FrameLoop.RunFrames(6);

		IronSource.WatchesVideoToEnd = false;
		ads.ShowRewardedVideo("DefaultRewardedVideo", results.Add);
		FrameLoop.RunFrames(6);
		Assert.Equal(new[] { true, false }, results);

		IronSource.RewardedVideoAvailable = false;
		FrameLoop.Step();
		Assert.False(ads.RewardedVideoAvailable);
		ads.ShowRewardedVideo("DefaultRewardedVideo", results.Add);
		Assert.Equal(new[] { true, false, false }, results);
	}

	[Fact]
	public void DayEndShowsAnInterstitialOrGoesOnAfterTheWait()
	{
		IronSource.InterstitialAvailable = true;
		var ads = StartAds();

		// As LocalPlayer.EndDayInternal: preload when the day-end dialog opens, show when it closes.
		ads.PreloadInterstitial();
		Assert.True(ads.IsPreloadingInterstitial);
		bool? shown = null;
		Coroutine.Create(ads.PreloadAndShowInterstitial("DefaultInterstitial", s => shown = s, 2f));
		FrameLoop.RunFrames(6);
		Assert.True(shown);
		Assert.False(ads.InterstitialAvailable);

		IronSource.InterstitialAvailable = false;
		shown = null;
		Coroutine.Create(ads.PreloadAndShowInterstitial("DefaultInterstitial", s => shown = s, 2f));
		FrameLoop.Run(1f);
		Assert.Null(shown);
		FrameLoop.Run(1.1f);
		Assert.False(shown);
		Assert.False(ads.IsPreloadingInterstitial);
	}

	#endregion

	#region Billing

	/// <summary>Runs a billing call to its answer; returns what the billing manager raised.</summary>
	static List<string> Billing(Action call)
	{
		var raised = new List<string>();
		Action<GooglePurchase> bought = p => raised.Add("bought " + p.productId);
		Action<string> failed = e => raised.Add("failed " + e);
		Action<List<GooglePurchase>, List<GoogleSkuInfo>> inventory = (p, s) => raised.Add("owned " + string.Join(",", p.Select(x => x.productId)));
		GoogleInAppBillingManager.purchaseSucceeded += bought;
		GoogleInAppBillingManager.purchaseFailed += failed;
		GoogleInAppBillingManager.queryInventorySucceeded += inventory;
		call();
		FrameLoop.RunFrames(5);
		GoogleInAppBillingManager.purchaseSucceeded -= bought;
		GoogleInAppBillingManager.purchaseFailed -= failed;
		GoogleInAppBillingManager.queryInventorySucceeded -= inventory;
		return raised;
	}

	[Fact]
	public void PurchaseIsRefusedAsUnpaidAndNothingIsOwned()
	{
		var billing = GoogleInAppBillingManager.Instance;
		var skus = new[] { "unlock_cat" };
		Billing(() => billing.Initialize(string.Empty, skus));
		Assert.Equal(BillingSupport.Yes, billing.billingSupport);

		Assert.Equal(new[] { "failed Purchase refused: unlock_cat was not paid" }, Billing(() => billing.Purchase("unlock_cat")));
		Assert.Equal(new[] { "owned " }, Billing(() => billing.QueryInventory(skus)));
	}

	[Fact]
	public void RestoringPurchasesReturnsWhatWasPaidFor()
	{
		var billing = GoogleInAppBillingManager.Instance;
		var skus = new[] { "unlock_dog", "unlock_pony" };
		Billing(() => billing.Initialize(string.Empty, skus));

		GoogleIAB.AcceptPayment("unlock_dog");
		Assert.Equal(new[] { "bought unlock_dog" }, Billing(() => billing.Purchase("unlock_dog")));
		Assert.Equal(new[] { "owned unlock_dog" }, Billing(() => billing.QueryInventory(skus)));
	}

	#endregion

	#region Achievements and sign-in

	[Fact]
	public void AchievementsAreTrackedAndReportedWhenComplete()
	{
		PlayGamesPlatform.SignInSucceeds = true;
		var manager = StartAchievements();
		Assert.True(manager.IsAuthenticated);

		for (int i = 0; i < 9; i++)
			AchievementsManager.TrackAchievement("Treat", 1f);
		Assert.False(manager.HasUnlockedAchievement("Treat"));
		AchievementsManager.TrackAchievement("Treat", 1f);
		AchievementsManager.TrackAchievement("UnlockCat", 1f);
		Assert.True(manager.HasUnlockedAchievement("Treat"));
		Assert.True(manager.HasUnlockedAchievement("UnlockCat"));
		Assert.False(manager.HasUnlockedAchievement("UnlockDog"));

		UnityEngine.SocialPlatforms.IAchievement[] reported = null;
		Social.LoadAchievements(a => reported = a);
		Assert.Equal(new[] { "Treat", "UnlockCat" }, reported.Where(a => a.completed).Select(a => a.id).OrderBy(id => id));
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
			for (int i = 0; i < 10; i++)
				AchievementsManager.TrackAchievement("Food", 1f);
			var food = (AchievementSettings)manager.GetAchievement(a => a.AchievementsId == "Food");
			Assert.True(food.IsCompleted);
			Assert.True(food.IsReportPending);

			UnityEngine.Object.Destroy(manager.gameObject);
			FrameLoop.Step();
			PlayGamesPlatform.SignInSucceeds = true;
			manager = StartAchievements();
			Assert.True(manager.IsAuthenticated);
			Assert.Equal(1, signIns);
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

	#endregion

	[Fact]
	public void ShareButtonsHideThemselves()
	{
		var menu = Scene.Root("Menu");
		var facebook = Scene.Child(menu, "Facebook");
		var twitter = Scene.Child(menu, "Twitter");
		Scene.Add<UIShareFacebookButton>(facebook);
		Scene.Add<UIShareTwitterButton>(twitter);
		Scene.Activate(menu);
		Assert.False(facebook.activeSelf);
		Assert.False(twitter.activeSelf);
	}
}
