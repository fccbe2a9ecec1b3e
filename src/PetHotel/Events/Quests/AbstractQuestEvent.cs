/*
 * Base for quest events, holding the QuestRecord involved and clearing it after the base reset on
 * pooling.
 */
using PetHotel.GameLogic.Quests.Records;

namespace PetHotel.Events.Quests
{
    public abstract class AbstractQuestEvent : GameEvent
    {
        #region CODE

        public QuestRecord Quest { get; set; }

        public override void OnReturnedToPool()
        {
            base.OnReturnedToPool();
            Quest = null;
        }

        #endregion
    }
}
