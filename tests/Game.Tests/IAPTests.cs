using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using elbeRo.IAP;
using Host;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.World.Buildings;
using PetHotel.Platform.IAP;
using PetHotel.Platform.Social.Achievements;
using PetHotel.UI.Dialogs;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's store from the start, online, over the billing stand-in: the locked cat house's unlock dialog offers its
/// item; a purchase is refused as unpaid unless the test pays, and a new install restores what was paid for.
/// </summary>
public class IAPTests : SceneTest
{
	readonly List<string> finished = new List<string>();

	public IAPTests()
	{
		NewStore();
		IAPManager.Instance.OnPurchaseFinished += Finished;
	}

	void Finished(bool success, string sku, bool restored)
	{
		finished.Add((success ? "bought " : "failed ") + sku + (restored ? " restored" : ""));
	}

	public override void Dispose()
	{
		IAPManager.Instance.OnPurchaseFinished -= Finished;
		base.Dispose();
		NewStore();
		if (Directory.Exists(folder + "-new"))
			Directory.Delete(folder + "-new", true);
	}

	/// <summary>
	/// The store as a new run finds it, so no test sees the connection and data of another: the game's store manager and
	/// billing wrapper are plain singletons outliving a scene, made anew (their handlers on the billing events go with
	/// them), and the billing stand-in's account holds nothing.
	/// </summary>
	static void NewStore()
	{
		const BindingFlags statics = BindingFlags.Static | BindingFlags.NonPublic;
		typeof(Singleton<IAPManager>).GetField("instance", statics).SetValue(null, null);
		typeof(Singleton<GoogleInAppBillingManager>).GetField("instance", statics).SetValue(null, null);
		foreach (var type in new[] { typeof(GoogleInAppBillingManager), typeof(GoogleIABManager) })
			foreach (var e in type.GetEvents())
				type.GetField(e.Name, statics).SetValue(null, null);
		foreach (var account in new[] { "paid", "owned" })
		{
			var held = typeof(GoogleIAB).GetField(account, statics).GetValue(null);
			held.GetType().GetMethod("Clear").Invoke(held, null);
		}
	}

	/// <summary>The game installed in that folder, started online and played: the HUD connects the store.</summary>
	static void Install(string install)
	{
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", install);
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Play(3.1f);
		FrameLoop.RunFrames(5);
	}

	/// <summary>Taps the locked cat house and buys its item in the unlock dialog.</summary>
	static void BuyCatHouse()
	{
		Program.Tap("World/CatHouse/Enclosure1");
		FrameLoop.Run(1f);
		Assert.True(UIUnlockBuildingDialog.Instance.IsActive);
		Click("MenuManager/UnlockBuildingDialog/IapBuyButton", 0.1f);
	}

	static bool CatHouseUnlocked
	{
		get
		{
			BuildingController cat;
			return BuildingManager.TryGetBuilding(AnimalType.Cat, out cat) && cat.Record.IsUnlocked;
		}
	}

	[Fact]
	public void UnpaidPurchaseIsRefusedAndLeavesTheGameAsItWas()
	{
		Install(folder);
		int credits = LocalPlayer.Instance.Record.Credits;
		BuyCatHouse();

		Assert.Equal(new[] { "failed unlock_cat" }, finished);
		Assert.False(IAPItemDatabase.GetIAPItemBySku("unlock_cat").IsPurchased);
		Assert.False(CatHouseUnlocked);
		Assert.Equal(credits, LocalPlayer.Instance.Record.Credits);
		Assert.True(UIUnlockBuildingDialog.Instance.IsActive);
	}

	[Fact]
	public void PaidPurchaseUnlocksTheCatHouseAndANewInstallRestoresIt()
	{
		Install(folder);
		GoogleIAB.AcceptPayment("unlock_cat");
		BuyCatHouse();

		Assert.Equal(new[] { "bought unlock_cat" }, finished);
		Assert.True(IAPItemDatabase.GetIAPItemBySku("unlock_cat").IsPurchased);
		Assert.True(CatHouseUnlocked);
		Assert.False(UIUnlockBuildingDialog.Instance.IsActive);
		Assert.True(AchievementsManager.Instance.HasUnlockedAchievement("UnlockCat"));

		// A new install knows nothing of it until the options' restore (shown on the iPhone) asks the store.
		Install(folder + "-new");
		Assert.False(CatHouseUnlocked);
		Application.platform = RuntimePlatform.IPhonePlayer;
		Click("MenuManager/HUD/OptionsButton", 0.1f);
		Application.platform = RuntimePlatform.LinuxPlayer;
		Click("MenuManager/OptionsDialog/RestoreButton", 0.1f);
		Assert.Equal("bought unlock_cat restored", finished[finished.Count - 1]);
		Assert.True(IAPItemDatabase.GetIAPItemBySku("unlock_cat").IsPurchased);
		Assert.True(CatHouseUnlocked);
	}
}
