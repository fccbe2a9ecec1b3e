namespace PetHotel.Events.Player
{
    /// <summary>
    /// Fires if player is shiting down, before save
    /// </summary>
    public sealed class PlayerShutdownEvent : AbstractPlayerEvent
    {
        #region CODE

        #endregion
    }
}
