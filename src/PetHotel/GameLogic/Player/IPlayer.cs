using System;
using System.Collections.Generic;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Items;
using PetHotel.GameLogic.Missions;
using PetHotel.GameLogic.Quests.Records;
using PetHotel.GameLogic.World;
using PetHotel.GameLogic.World.Buildings;
using PetHotel.GameLogic.World.Buildings.Statemachine;

namespace PetHotel.GameLogic.Player
{
	/// <summary>
	/// Interface of the player including things like currency and items.
	/// </summary>
	public interface IPlayer
	{
		/// <summary>
		/// The player record.
		/// </summary>
		PlayerRecord Record { get; }

		/// <summary>
		/// Is this the local player?
		/// </summary>
		bool IsLocalPlayer { get; }

		#region Currency

		/// <summary>
		/// Adds the credits to the player stack.
		/// </summary>
		/// <param name="credits">The new amount of credits.</param>
		void AddCredits(int credits);

		/// <summary>
		/// Sets the credits of the player.
		/// </summary>
		/// <param name="credits">The new amount of credits.</param>
		void SetCredits(int credits);

		/// <summary>
		/// Removes the credits from the player stack. Calling this method only results in an effect when the player can afford the credits,
		/// so that no "negative" credits can occur.
		/// </summary>
		/// <param name="credits">The amount of credits to remove.</param>
		/// <returns>True if the credits were removed.</returns>
		bool RemoveCredits(int credits);

		/// <summary>
		/// Does a check if the player has enough credits.
		/// </summary>
		/// <param name="costs">The costs to check against.</param>
		/// <returns>True if the player can afford the costs.</returns>
		bool CanAfford(int costs);

		#endregion

		#region Items

		/// <summary>
		/// Adds an item to the player inventory.
		/// </summary>
		/// <param name="itemRecord">The item record to add.</param>
		/// <returns>True if the item was added to the inventory.</returns>
		bool AddItem(ItemRecord itemRecord);

		/// <summary>
		/// Removes an item from the player inventory.
		/// </summary>
		/// <param name="itemRecord">The item record to remove.</param>
		/// <returns>True if the item was removed from the inventory.</returns>
		bool RemoveItem(ItemRecord itemRecord);

		/// <summary>
		/// Searches all items by a condition defined as a predicate.
		/// </summary>
		/// <param name="predicate">The predicate condition.</param>
		/// <returns>A list of all found items.</returns>
		List<ItemRecord> FindAllItems(Predicate<ItemRecord> predicate);

		/// <summary>
		/// Finds first the first item that matches the condition defined by the predicate. If no item has been found it will return null.
		/// </summary>
		/// <param name="predicate">The predicate condition.</param>
		/// <returns>The first found or null if there was no match.</returns>
		ItemRecord FindFirstItem(Predicate<ItemRecord> predicate);

		/// <summary>
		/// Gets the number of items there are of one settings type.
		/// </summary>
		/// <param name="item">The item settings to get the number from.</param>
		/// <returns>The number of items there are.</returns>
		int GetNumberOfItems(ItemSettings item);
		#endregion

		#region Actions

		/// <summary>
		/// Gives a treat to an animal.
		/// </summary>
		/// <param name="animalRecord">Either a pet or a private visitor.</param>
		/// <returns>True if the owner had a treat.</returns>
		bool GiveTreat(AnimalRecord animalRecord);

		/// <summary>
		/// Gives food to an animal in a enclosure.
		/// </summary>
		/// <param name="enclosure">The enclosure record.</param>
		/// <returns>True if there was food to give.</returns>
		bool GiveFood(EnclosureRecord enclosure);

		/// <summary>
		/// Gives water to an animal in a enclosure.
		/// </summary>
		/// <param name="enclosure">The enclosure record.</param>
		/// <returns>True if there was water to give.</returns>
		bool GiveWater(EnclosureRecord enclosure);

		/// <summary>
		/// Cleans an enclosure of the animals.
		/// </summary>
		/// <param name="enclosure">The enclosure record.</param>
		/// <returns>True if the enclosure could be cleaned.</returns>
		bool CleanEnclosure(EnclosureRecord enclosure);

		/// <summary>
		/// Adds or removes satisfaction points from the enclosures organizing inhabitants.
		/// </summary>
		/// <param name="enclosureRecord">The enclosure record to change the inhabitants satisfaction in.</param>
		/// <param name="points">The points to add or remove.</param>
		void AddRemoveSatisfaction(EnclosureRecord enclosureRecord, int points);

		#endregion

		#region Collectibles

		/// <summary>
		/// Adds a new collectible.
		/// </summary>
		/// <param name="collectibleRecord">The collectible record to add.</param>
		/// <returns>True if the collectible has been added. False if the player has already that collectible.</returns>
		bool AddCollectible(CollectibleRecord collectibleRecord);

		/// <summary>
		/// Removes a collectible from the players inventory.
		/// </summary>
		/// <param name="collectibleRecord">The collectible record to remove.</param>
		/// <returns>True if the collectible has been removed. False if the player doesn't have the collectible at all.</returns>
		bool RemoveCollectible(CollectibleRecord collectibleRecord);

		/// <summary>
		/// Collects it.
		/// </summary>
		/// <param name="collectibleRecord">The collectible record to collect.</param>
		/// <returns>True if the collectible could be collected.</returns>
		bool Collect(CollectibleRecord collectibleRecord);
		#endregion

		#region Missions

		/// <summary>
		/// Tries to accept a mission asynchronously. Replaces the current daily quest if any is present and the first quest in <see cref="MissionRecord.Workflow"/> is <see cref="MissionFlowResult.KeepDailyQuest"/>.
		/// </summary>
		/// <param name="missionRecord">The quest record to accept.</param>
		/// <param name="callback">The <see cref="Action"/> callback to execute when the user accepted or denied the mission.</param>
		/// <returns>True if the mission is acceptable otherwise false.</returns>
		bool TryAcceptMission(MissionRecord missionRecord, Action<MissionAcceptResult> callback);

		/// <summary>
		/// Tries to finish a mission. This does check if the quest is finishable without executing <see cref="AddMissionReward"/> or <see cref="OnMissionFinished"/>. Quests with a
		/// duration are not finishable if <see cref="MissionRecord.EndDate"/> is not reached yet.
		/// </summary>
		/// <param name="missionRecord">The mission record to finish.</param>
		/// <param name="callback">The action callback with the error flag if any errors defined in <see cref="MissionFinishError"/>.</param>
		void TryFinishMission(MissionRecord missionRecord, Action<MissionFinishError> callback);

		/// <summary>
		/// Accepts the mission.
		/// </summary>
		/// <param name="missionRecord">The quest record to accept.</param>
		/// <returns>Returns the <see cref="MissionAcceptResult"/> depending on the workflow.</returns>
		MissionAcceptResult AcceptMission(MissionRecord missionRecord);

		/// <summary>
		/// Declines the user intent to accept the quest. This marks the quest as denied.
		/// </summary>
		/// <param name="missionRecord">The quest record to deny.</param>
		void DenyMission(MissionRecord missionRecord);

		/// <summary>
		/// Finishes the quest. Quests with a duration are not finishable if <see cref="MissionRecord.EndDate"/> is not reached yet.
		/// </summary>
		/// <param name="missionRecord">The mission record to finish.</param>
		/// <returns>The quest finish error. None if the quest has been finished.</returns>
		MissionFinishError FinishMission(MissionRecord missionRecord);

		/// <summary>
		/// Executes the mission reward(s) when a quest has finished. This assumes the finish rule has already been validated with <see cref="FinishMission"/>.
		/// </summary>
		/// <param name="questRecord">The mission record.</param>
		void AddMissionReward(MissionRecord questRecord);

		/// <summary>
		/// Notification that a quest has finished. Great place to set global flags and other things.
		/// </summary>
		/// <param name="questRecord">The mission record that has finished.</param>
		void OnMissionFinished(MissionRecord questRecord);
		#endregion

		#region Buildings

		/// <summary>
		/// Unlocks all enclosures of the animal type.
		/// </summary>
		/// <param name="animalType">The animal type enclosures to unlock.</param>
		void UnlockBuildings(AnimalType animalType);

		/// <summary>
		/// Upgrades a building.
		/// </summary>
		/// <param name="record">The building to upgrade</param>
		/// <param name="state">The next upgrade state.</param>
		UpgradeError UpgradeBuilding(BuildingRecord record, UpgradeState state);
		#endregion

		#region Dayflow

		/// <summary>
		/// Checks if a new day can be started.
		/// </summary>
		/// <returns><see cref="CycleDayError.None"/> if a new day can be started otherwise the flag with the error.</returns>
		CycleDayError CanCycleDay();

		/// <summary>
		/// Tries to start a new day.
		/// </summary>
		/// <returns><see cref="CycleDayError.None"/> if a new day has been started otherwise the flag with the error.</returns>
		CycleDayError TryCycleDay();
		#endregion

		#region Quests

		/// <summary>
		/// Accepts a quest. You should always try to accept a quest with <see cref="Quests.IQuestController.Accept"/> instead.
		/// </summary>
		/// <param name="questRecord">The quest record to accept.</param>
		/// <returns>True if the quest has been accepted. False if the condition failed or if the max. quest accepting limit has been reached..</returns>
		bool AcceptQuest(QuestRecord questRecord);

		/// <summary>
		/// Executes the quest reward(s) when a quest has finished. This assumes the finish rule has already been validated with <see cref="FinishQuest"/>.
		/// </summary>
		/// <param name="questRecord">The quest record.</param>
		void AddQuestReward(QuestRecord questRecord);

		/// <summary>
		/// Notification that a quest has finished. Great place to set global flags and other things.
		/// </summary>
		/// <param name="questRecord">The quest record that has finished.</param>
		void OnQuestSucceeded(QuestRecord questRecord);

		/// <summary>
		/// Finishes a quest. You should always try to finish a quest with <see cref="Quests.IQuestController.Finish"/> instead.
		/// </summary>
		/// <param name="questRecord">The quest record to finish.</param>
		/// <returns>True if the quest if finished. False if the condition failed.</returns>
		bool FinishQuest(QuestRecord questRecord);
		#endregion
	}
}
