/*
 * Player event flagging which parts of the player record changed. Flags combine, so Credits |
 * Inventory is 5, and pooling resets them to 0.
 */
using System;

namespace PetHotel.Events.Player
{
    public class PlayerRecordEvent : AbstractPlayerEvent
    {
        #region CODE

        public RecordChangeType Type { get; set; }


        public override void OnReturnedToPool()
        {
            base.OnReturnedToPool();
            this.Type = 0;
        }

        #endregion


        [Flags]
        public enum RecordChangeType
        {
            Credits = 1,
            Days = 2,
            Inventory = 4
        }
    }
}
