namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Type of visibility.
    /// </summary>
    public enum EventVisibility
    {
        /// <summary>
        /// The event is hidden.
        /// </summary>
        Hidden = 1,

        /// <summary>
        /// The event is visible.
        /// </summary>
        Revealed = 2,
    }
}
