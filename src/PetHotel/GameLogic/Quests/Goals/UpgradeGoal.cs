using UnityEngine;
using PetHotel.GameLogic.Quests.Controller;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Quests.Records;
using PetHotel.GameLogic.World.Buildings;
using PetHotel.GameLogic.Player;

namespace PetHotel.GameLogic.Quests.Goals
{
    /// <summary>
    /// Goal for building upgrades; its typed record keeps each building from being counted twice.
    /// </summary>
    [AddComponentMenu("Upgrade")]
    sealed public class UpgradeGoal : AbstractQuestGoal
    {
        [SerializeField, EnumFlagMask]
        private AnimalType type;

        /// <summary>
        /// At 0, any upgrade counts in the controller, and GetIsValid needs only a building below its max level.
        /// </summary>
        [SerializeField, Tooltip("0 means not target level, just upgrade")]
        private int targetLevel;

        public AnimalType Type {
            get { return this.type; }
        }

        public int TargetLevel
        {
            get { return this.targetLevel; }
        }

        public override IQuestGoalController CreateController(QuestRecord questRecord, QuestGoalRecord record)
        {
            return new UpgradeGoalController(questRecord, this, record as UpgradeGoalRecord);
        }

        public override QuestGoalRecord CreateRecord(QuestRecord questRecord, int cycles = 0)
        {
            return new UpgradeGoalRecord(questRecord, this);
        }

        public override bool GetIsValid()
        {
            if(LocalPlayer.Instance.IsInitialized)
            {
                // Counts only buildings whose animal type shares a flag bit with the mask; a zero
                // mask matches none.
                var buildings = LocalPlayer.Instance.Record.Buildings.FindAll(b => (b.Settings.AnimalType & type) != 0);
                for(int i = 0; i < buildings.Count; ++i)
                {
                    var level = buildings[i].GetCurrentLevel();
                    var maxLevel = buildings[i].GetMaxLevel();
                    // Valid only while some matching building can still be upgraded and sits below
                    // the target, if one is set.
                    if (level < maxLevel && (TargetLevel == 0 || level < TargetLevel))
                    {
                        return true;
                    }
                }
            }
            // Also false before the local player is initialized, so such quests are skipped until
            // then.
            return false;
        }
    }
}
