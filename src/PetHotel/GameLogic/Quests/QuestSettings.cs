/*
 * Asset describing one quest: its text, image, goals, rewards, tokens, chain number and repeat
 * settings. OnEnable replaces missing lists with empty ones, so after enabling, the list accessors
 * and reward checks work on real lists. The type-based goal lookups scan the goal list in order
 * and skip null entries. GetIsValid combines every goal's own validity, which QuestChain uses to
 * skip quests.
 */
using UnityEngine;
using System.Collections.Generic;
using elbeRo;
using elbeRo.Attributes;
using elbeRo.Database;
using PetHotel.GameLogic.Items;
using PetHotel.GameLogic.Animals;
using PetHotel.GameLogic.Player;
using PetHotel.GameLogic.Quests.Goals;
using PetHotel.GameLogic.Quests.Tokens;
using System;

namespace PetHotel.GameLogic.Quests
{
    sealed public class QuestSettings : IdAsset
    {
        [SerializeField, Tooltip("This will be used as loca id."), VerifyLocalizationAvailable, LocalizedString, HideInInspector]
        private string questName;

        [SerializeField, VerifyLocalizationAvailable, LocalizedString, HideInInspector]
        private string questDescription;

        [SerializeField, Preview(typeof(Sprite)), HideInInspector]
        private Sprite image;

        [SerializeField, HideInInspector, VerifyNotNull, VerifyContiguous]
        #pragma warning disable
        private List<AbstractQuestGoal> goals;
        #pragma warning restore

        [SerializeField, VerifyNotNull, VerifyContiguous]
        private List<ItemSettings> rewardItems;

        [SerializeField]
        private int rewardCredits;

        [SerializeField, HideInInspector]
        private List<AbstractToken> tokens;

        /// <summary>
        /// The editor popup offers chains 0 to 2; QuestDatabase returns null for a Chain outside
        /// its chain array.
        /// </summary>
        [SerializeField, IntPopup(0, 1, 2), HideInInspector]
        private int chain = 0;

        [SerializeField]
        private bool repeat;

        [SerializeField, HideIf("repeat", false)]
        private float multiplier = 2.0f;

        public string Name
        {
            get
            {
                return questName;
            }
        }

        public string Description
        {
            get
            {
                return questDescription;
            }
        }

        public Sprite Image
        {
            get
            {
                return image;
            }
        }

        /// <summary>
        /// Gets the goals of this quest.
        /// </summary>
        public List<AbstractQuestGoal> Goals
        {
            get
            {
                return goals;
            }
        }

        /// <summary>
        /// Gets all reward items of this quest.
        /// </summary>
        public List<ItemSettings> RewardItems
        {
            get
            {
                return rewardItems;
            }
        }

        /// <summary>
        /// Gets all reward credits of this quest.
        /// </summary>
        public int RewardCredits
        {
            get
            {
                return rewardCredits;
            }
        }

        public bool HasRewardItems
        {
            // Relies on OnEnable having replaced a missing list, since reading Count on null would
            // throw.
            get { return rewardItems.Count > 0; }
        }

        public bool HasRewardCredits
        {
            // Only positive values count, so zero or negative credits mean no credit reward.
            get { return rewardCredits > 0; }
        }

        public int Chain
        {
            get { return this.chain; }
        }

        public bool Repeat
        {
            get { return this.repeat; }
        }

        public float Multiplier
        {
            get { return this.multiplier; }
        }

        public List<AbstractToken> Tokens
        {
            get { return tokens; }
        }

        private void OnEnable()
        {
            if(goals == null)
            {
                goals = new List<AbstractQuestGoal>();
            }

            if(rewardItems == null)
            {
                rewardItems = new List<ItemSettings>();
            }

            if(tokens == null)
            {
                tokens = new List<AbstractToken>();
            }
        }

        /// <summary>
        /// Gets a goal which is assignable from type
        /// </summary>
        public AbstractQuestGoal GetGoal(System.Type type)
        {
            // The count is read once before the loop, and the first matching goal in list order
            // wins; passing typeof(AbstractQuestGoal) returns the first non-null goal.
            for (int i = this.Goals.Count, j = 0; j < i; ++j)
            {
                var goal = this.Goals[j];
                if (goal && type.IsAssignableFrom(goal.GetType()))
                {
                    return goal;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets a goal which is assignable from type
        /// </summary>
        public T GetGoal<T>() where T : AbstractQuestGoal
        {
            for (int i = this.Goals.Count, j = 0; j < i; ++j)
            {
                var goal = this.Goals[j];
                if (goal && typeof(T).IsAssignableFrom(goal.GetType()))
                {
                    // The type test above passed, so the as cast cannot yield null here.
                    return goal as T;
                }
            }

            return null;
        }

        /// <summary>
        /// Appends to results without clearing it, so matches from several calls accumulate.
        /// </summary>
        public void GetGoals(System.Collections.Generic.IList<AbstractQuestGoal> results, System.Type type)
        {
            for (int i = this.Goals.Count, j = 0; j < i; ++j)
            {
                var goal = this.Goals[j];
                if (goal && type.IsAssignableFrom(goal.GetType()))
                {
                    results.Add(goal);
                }
            }
        }

        public List<AbstractQuestGoal> GetGoals()
        {
            // Returns the live goal list, not a copy.
            return Goals;
        }

        /// <summary>
        /// Gets all goals which are assignable from type
        /// </summary>
        public void GetGoals<T>(System.Collections.Generic.IList<T> results) where T : AbstractQuestGoal
        {
            for (int i = this.Goals.Count, j = 0; j < i; ++j)
            {
                var goal = this.Goals[j];
                if (goal && typeof(T).IsAssignableFrom(goal.GetType()))
                {
                    results.Add(goal as T);
                }
            }
        }

        public bool TryGetGuestGoal(string id, out AbstractQuestGoal goal)
        {
            goal = null;
            // Reads Id from each entry directly, so every goal slot must be set here; ids are
            // compared as ordinal strings and the first match wins.
            for(int i = goals.Count, j = 0; j < i; ++j)
            {
                if (Goals[j].Id == id)
                {
                    goal = goals[j];
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Exclude quest from event distribution and various checks if invalid
        /// </summary>
        public bool GetIsValid()
        {
            var valid = true;
            for(int i = goals.Count, j = 0; j < i; ++j)
            {
                // The non-short-circuit &= asks every goal even after one fails, and an empty goal
                // list counts as valid. For example, an UpgradeGoal returns false while the local
                // player is not initialized or no matching building can still be upgraded, which
                // makes the whole quest invalid.
                valid &= goals[j].GetIsValid();
            }

            return valid;
        }
    }
}
