/*
 * Ordered list of the quests in one chain, with lookups for the quest after or before a given one.
 * The next-quest lookup skips missing and invalid quests and, when cycle is set, wraps past the
 * end.
 */
using System.Collections.Generic;
using UnityEngine;
using elbeRo;
using elbeRo.Attributes;

namespace PetHotel.GameLogic.Quests
{
    sealed public class QuestChain : ScriptableObject, elbeRo.Database.IIdAsset
    {
        [SerializeField, elbeRo.Attributes.Guid, VerifyNotNullOrEmpty]
        private string id;

        [SerializeField, HideInInspector]
        private QuestDatabase parent;

        [SerializeField, HideInInspector, VerifyContiguous]
        private List<QuestSettings> quests = new List<QuestSettings>();

        [SerializeField]
        private bool cycle = true;

        public QuestSettings this[int index] {
            get { return quests[index]; }
        }

        public int Count {
            get { return quests.Count; }
        }

        public QuestDatabase Parent {
            get { return parent; }
        }

        public string Id {
            get { return this.id; }
        }

        private void OnEnable()
        {
            hideFlags = HideFlags.HideInHierarchy;
            // Keeps Count, Contains and the lookups working on an asset whose list was not
            // deserialized.
            if (quests == null)
            {
                quests = new List<QuestSettings>();
            }
        }

        public bool Contains(QuestSettings quest)
        {
            return quests.Contains(quest);
        }

        public QuestSettings GetNextQuest(QuestSettings quest)
        {
            var index = quests.IndexOf(quest);
            if (index != -1)
            {
                var start = index;
                do
                {
                    // With cycle on and 3 quests, starting at index 2 the walk visits 0, then 1,
                    // then 2 itself, so the current quest comes back if it is the only valid one.
                    // With cycle off, index 3 ends the loop and null is returned.
                    index = cycle ? (index + 1) % quests.Count : index + 1;
                    if (index < quests.Count)
                    {
                        var child = quests[index];
                        if (child && child.GetIsValid())
                        {
                            return child;
                        }
                    }
                }
                while (index < quests.Count && index != start);
            }
            return null;
        }

        public QuestSettings GetPreviousQuest(QuestSettings quest)
        {
            var index = quests.IndexOf(quest);
            // There is no wrap-around and no validity check: the first quest and any quest not in
            // the list give null.
            return index > 0 ? quests[index - 1] : null;
        }
    }
}
