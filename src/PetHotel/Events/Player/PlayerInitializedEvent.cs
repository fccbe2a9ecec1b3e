namespace PetHotel.Events.Player
{
    /// <summary>
    /// Fires if player is completly initialized
    /// </summary>
    public sealed class PlayerInitializedEvent : AbstractPlayerEvent
    {
        #region CODE

        #endregion
    }
}
