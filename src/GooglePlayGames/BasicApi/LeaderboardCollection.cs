namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Which collection of players a leaderboard covers.
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 matches no member.
        /// </summary>
        Public = 1,
        Social = 2,
    }
}
