/*
 * Drives LocalPlayer through a real start: the constructor clicks Play, and each test then checks
 * credits, items, care, missions and day cycling. Results are compared against the in-memory
 * record, the events on EventSystem, the dialog texts and the record reloaded by LoadRecord. Guest
 * accepts the tutorial's first mission through its dialog. EndDay performs all the care a day
 * needs before TryCycleDay, so the day can move on. A restart is modelled as Shutdown followed by
 * another Play.
 */
using System.Collections.Generic;
using System.Linq;
using elbeRo.Database;
using PetHotel.Events.Player;
using PetHotel.Events.Player.Inventory;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Items;
using PetHotel.GameLogic.Missions;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.World.Buildings;
using PetHotel.Platform.Social.Achievements;
using PetHotel.UI.Dialogs;
using UnityEngine;
using Xunit;

/// <summary>
/// The player's jobs in the first scene as the start builds it, after the main menu's Play: the saved record,
/// credits, inventory, care, missions and the day, through the player's calls and the dialogs' buttons.
/// </summary>
public class PlayerTests : SceneTest
{
	public PlayerTests()
	{
		// Each test begins in the world after Play, in the fresh temp data folder that SceneTest's
		// constructor set up.
		Play(3f);
	}

	static LocalPlayer Player { get { return LocalPlayer.Instance; } }

	/// <summary>The hamster house's first pen, unlocked for a new player.</summary>
	static EnclosureRecord Pen { get { return Player.Record.Buildings.FindFirstEnclosure(e => e.Settings.Id == "Hamster.Enclosure1"); } }

	/// <summary>
	/// Looks up ItemSettings by asset id; the bool result of TryGetAsset is ignored.
	/// </summary>
	static ItemSettings Item(string id)
	{
		ItemSettings item;
		Data.TryGetAsset(id, out item);
		return item;
	}

	/// <summary>The first mission's guest, a hamster for two days, whom the tutorial brings at the start; accepted on its dialog.</summary>
	static AnimalRecord Guest()
	{
		// The exact English text holds because SceneTest forces the system language to English.
		Assert.Equal("Lily brings Hammy, a Hamster, for 2 Days.", Text("MenuManager/MissionStartDialog/BriefingTextLabel"));
		Click("MenuManager/MissionStartDialog/AcceptButton", 1f);
		// The accepted guest goes into the pen's first slot.
		return Pen.GetAnimal(0);
	}

	/// <summary>Feeds and waters the pen and cleans it, then ends the day; true when the day moved on.</summary>
	static bool EndDay()
	{
		Player.AddItem(new ItemRecord(Item("RodentFood")));
		Player.GiveFood(Pen);
		Player.GiveWater(Pen);
		Player.CleanEnclosure(Pen);
		// The day is read before cycling. A None result only means no care error blocked the
		// cycle; the day change itself is checked after the 5 s run.
		int day = Player.Record.Days;
		Assert.Equal(CycleDayError.None, Player.TryCycleDay());
		FrameLoop.Run(5f);
		return Player.Record.Days == day + 1;
	}

	[Fact]
	public void ANewPlayerIsSavedAndLoadedAgainAfterARestart()
	{
		var record = Player.Record;
		// A fresh record starts on day 1 with no credits and only hamsters unlocked.
		Assert.Equal(new[] { 1, 0 }, new[] { record.Days, record.Credits });
		Assert.Equal(AnimalType.Hamster, record.UnlockedAnimalTypes);

		Player.AddCredits(40);
		Player.AddItem(new ItemRecord(Item("RodentTreat")));
		Guest();
		// Shutdown and a second Play load the saved record. The unchanged Guid shows it was loaded
		// rather than created anew.
		Player.Shutdown();
		Play(3f);

		Assert.Equal(record.Guid, Player.Record.Guid);
		Assert.Equal(40, Player.Record.Credits);
		Assert.Equal(1, Player.GetNumberOfItems(Item("RodentTreat")));
		Assert.Equal("Hammy", Pen.GetAnimal(0).GetLocalizedName());
		// The hamster's agent is spawned again from the loaded record.
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<HamsterAgent>());
	}

	[Fact]
	public void CreditsAreRemovedOnlyWhenAffordableAndEachChangeIsSent()
	{
		int changes = 0;
		// Counts PlayerRecordEvents. AddCredits and the successful RemoveCredits(20) send one
		// each, and the refused RemoveCredits(31) sends none, which gives 2.
		global::EventSystem.EventDelegate<PlayerRecordEvent> count = e => changes++;
		Singleton<global::EventSystem>.Instance.AddListener(count);
		Player.AddCredits(30);
		Assert.True(Player.CanAfford(30));
		Assert.False(Player.CanAfford(31));
		Assert.False(Player.RemoveCredits(31));
		Assert.True(Player.RemoveCredits(20));
		Singleton<global::EventSystem>.Instance.RemoveListener(count);
		Assert.Equal(10, Player.Record.Credits);
		Assert.Equal(2, changes);
		// LoadRecord reads back the saved record, so 30 − 20 = 10 is already persisted without any
		// explicit save call.
		Assert.Equal(10, LocalPlayer.LoadRecord().Credits);
	}

	[Fact]
	public void ItemsStackCoinsBecomeCreditsAndRemovingTakesOneWithTheirEvents()
	{
		var added = new List<string>();
		var removed = new List<string>();
		global::EventSystem.EventDelegate<ItemAddedEvent> onAdded = e => added.Add(e.Item.ItemSettings.Id);
		global::EventSystem.EventDelegate<ItemRemovedEvent> onRemoved = e => removed.Add(e.Item.ItemSettings.Id);
		Singleton<global::EventSystem>.Instance.AddListener(onAdded);
		Singleton<global::EventSystem>.Instance.AddListener(onRemoved);

		int food = Player.GetNumberOfItems(Item("RodentFood"));
		Player.AddItem(new ItemRecord(Item("PetFood")));
		// A reference item stacks onto the item it refers to, with its own count.
		Player.AddItem(new ItemRecord(Item("RodentFoodPack")));
		// Coins do not stay in the inventory; they become 5 credits. Only PetFood and RodentFood
		// remain, which the count of 2 below confirms.
		Player.AddItem(new ItemRecord(Item("Coins")));
		// RemoveItem takes one from the PetFood stack rather than the whole stack, leaving the 2
		// checked below.
		Assert.True(Player.RemoveItem(Player.FindFirstItem(i => i.ItemSettings == Item("PetFood"))));
		Singleton<global::EventSystem>.Instance.RemoveListener(onAdded);
		Singleton<global::EventSystem>.Instance.RemoveListener(onRemoved);

		// The pack adds 10 to whatever RodentFood the player already had. Its added event names
		// RodentFood, the item it stacked onto, and Coins sends no item event at all.
		Assert.Equal(food + 10, Player.GetNumberOfItems(Item("RodentFood")));
		Assert.Equal(2, Player.GetNumberOfItems(Item("PetFood")));
		Assert.Equal(2, Player.FindAllItems(i => true).Count);
		Assert.Equal(5, Player.Record.Credits);
		Assert.Equal(new[] { "PetFood", "RodentFood" }, added);
		Assert.Equal(new[] { "PetFood" }, removed);
	}

	[Fact]
	public void CareTakesItsItemsFillsTheBowlsCleansAndTheMinigamesRaiseSatisfactionToFour()
	{
		var hamster = Guest();
		Player.AddItem(new ItemRecord(Item("RodentFood")));
		Player.AddItem(new ItemRecord(Item("RodentTreat")));
		int food = Player.GetNumberOfItems(Item("RodentFood"));
		// A filled bowl refuses a second fill and takes no food, so only one RodentFood is used.
		Assert.True(Player.GiveFood(Pen));
		Assert.False(Player.GiveFood(Pen));
		Assert.True(Player.GiveWater(Pen));
		// A treat is accepted once for this hamster; a second is refused.
		Assert.True(Player.GiveTreat(hamster));
		Assert.False(Player.GiveTreat(hamster));
		Pen.IsDirty = true;
		Assert.True(Player.CleanEnclosure(Pen));
		Assert.Equal(new[] { BowlState.Filled, BowlState.Filled }, new[] { Pen.FoodBowlState, Pen.WaterBowlState });
		Assert.False(Pen.IsDirty);
		Assert.Equal(food - 1, Player.GetNumberOfItems(Item("RodentFood")));
		// After one use, each care action's achievement shows progress 1.
		Assert.All(new[] { "Food", "Water", "Treat", "Clean" }, id => Assert.Equal(1f, AchievementsManager.Instance.Achievements.First(a => a.AchievementsId == id).Progress));

		// The minigames award a point each after care, from the mission's 2 up to 4 and no further.
		for (int i = 0; i < 3; i++)
			Player.AddRemoveSatisfaction(Pen, 1);
		// Three points on top of the starting 2 would reach 5, so 4 is where satisfaction stops.
		Assert.Equal(4, hamster.Satisfaction);
	}

	[Fact]
	public void ADeniedMissionLeavesThePenEmptyAndAnAcceptedOneBringsItsAnimalsIn()
	{
		Guest();
		// Unlocking cats gives a second, empty pen for the random mission.
		Player.UnlockBuildings(AnimalType.Cat);
		var pen = Player.Record.Buildings.FindFirstEnclosure(e => e.Settings.Id == "Cat.Enclosure1");
		MissionRecord mission = null;
		var result = MissionAcceptResult.Failed;
		// The callback receives the mission and how it ended. Because result starts as Failed, a
		// callback that never runs fails the Denied check.
		Assert.True(MissionManager.Instance.StartRandomMission(Player, pen, (m, r) => { mission = m; result = r; }));
		FrameLoop.Run(1f);
		// Skip denies the mission and puts no animal into the pen.
		Click("MenuManager/MissionStartDialog/SkipButton", 1f);
		Assert.Equal(MissionAcceptResult.Denied, result);
		Assert.True(pen.IsEmpty);

		Assert.True(MissionManager.Instance.StartRandomMission(Player, pen, (m, r) => { mission = m; result = r; }));
		FrameLoop.Run(1f);
		string briefing = Text("MenuManager/MissionStartDialog/BriefingTextLabel");
		Click("MenuManager/MissionStartDialog/AcceptButton", 1f);
		Assert.Equal(MissionAcceptResult.Accepted, result);
		Assert.Equal(mission.GetLocalizedBriefing(), briefing);
		// The one mission for cats; its guest is picked up by another owner.
		Assert.Equal("Pets", mission.Settings.Id);
		Assert.Contains(Localizer.Get(mission.NewOwner.Name), briefing);
		var cat = pen.GetAnimal(0);
		Assert.Equal(AnimalType.Cat, cat.Settings.Type);
		// The cat's agent is parented under its pen's enclosure transform.
		Assert.Same(pen.Enclosure.transform, cat.AnimalController.AnimalAgent.transform.parent);
		// The saved record holds two missions, the hamster guest's and the accepted cat mission;
		// the denied mission is not kept.
		Assert.Equal(2, LocalPlayer.LoadRecord().Missions.Count);
	}

	[Fact]
	public void TheDayWaitsForFullBowlsAndACleanPenThenItsMissionsAdvance()
	{
		var mission = Guest().Mission;
		// CycleDayError is a flag set: the fresh guest needs both food and water, so both bits are
		// returned together.
		Assert.Equal(CycleDayError.AnimalNeedsFood | CycleDayError.AnimalNeedsWater, Player.TryCycleDay());
		FrameLoop.Run(0.5f);
		Assert.Equal("Your Hamster is hungry. Give it some food.", Text("MenuManager/TutorialMessage/MessageText"));
		Pen.IsDirty = true;
		// Masking with the dirty flag checks that it is set regardless of the bowl bits, and the
		// day stays at 1.
		Assert.Equal(CycleDayError.EnclosureIsDirty, Player.TryCycleDay() & CycleDayError.EnclosureIsDirty);
		Assert.Equal(1, Player.Record.Days);

		Assert.True(EndDay());
		// The two-day mission is now on its second day with none left.
		Assert.Equal(new[] { 2, 0 }, new[] { mission.CurrentDay, mission.DaysLeft });
		// A new day: the bowls are empty again and the occupied pen dirty.
		Assert.Equal(CycleDayError.EnclosureIsDirty | CycleDayError.AnimalNeedsFood | CycleDayError.AnimalNeedsWater, Player.CanCycleDay());
		// The new day count has already been saved.
		Assert.Equal(2, LocalPlayer.LoadRecord().Days);
	}

	[Fact]
	public void AFinishedMissionPaysItsDaysAndSatisfactionTimesTheVideoBonusAndItsGuestLeaves()
	{
		var mission = Guest().Mission;
		// A mission cannot finish while it still has days left.
		Assert.Equal(MissionFinishError.StillDaysLeft, Player.FinishMission(mission));
		Assert.True(EndDay());
		IronSource.RewardedVideoAvailable = true;
		IronSource.WatchesVideoToEnd = true;
		// The finish dialog holds back the second day's end, so Days has not moved yet and EndDay
		// returns false.
		Assert.False(EndDay());
		Assert.True(UIMissionFinishDialog.Instance.IsActive);
		Assert.Equal("Lily picks up Hammy after 2 Days. It was all right.", Text("MenuManager/MissionFinishDialog/DebriefingTextLabel"));
		// 2 days at 10 + 50 for satisfaction 2, times 2 for the watched video.
		Assert.Equal("70", Text("MenuManager/MissionFinishDialog/RewardCreditsText"));
		Click("MenuManager/MissionFinishDialog/BonusButton", 1f);
		FrameLoop.Run(8f);

		// The 140 credited is the displayed 70 doubled by the watched video. The day then moves to
		// 3 and the guest's agent is gone.
		Assert.Equal(140, Player.Record.Credits);
		Assert.Equal(3, Player.Record.Days);
		Assert.False(Player.Record.Missions.Contains(mission));
		Assert.Null(UnityEngine.Object.FindObjectOfType<HamsterAgent>());
		// The new day's guest asks for the empty pen.
		Assert.True(UIMissionStartDialog.Instance.IsActive);
	}

	[Fact]
	public void ADebriefingIsChosenBySatisfactionFromTheDefaultOrTheMissionsOwnTexts()
	{
		MissionSettings first, pets;
		Data.TryGetAsset("First", out first);
		Data.TryGetAsset("Pets", out pets);
		// GetDebriefingLocaId picks the text by satisfaction. A mission without its own texts
		// falls back to the shared ids, while Pets uses ids that carry its own name.
		Assert.Equal("Mission.Debriefing.Bad", first.GetDebriefingLocaId(1));
		Assert.Equal("Mission.Debriefing.Pets.Bad", pets.GetDebriefingLocaId(1));
		Assert.Equal("Mission.Debriefing.Pets.Excellent", pets.GetDebriefingLocaId(4));
	}
}
