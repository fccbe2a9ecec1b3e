namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// The time span a leaderboard covers.
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 matches no member.
        /// </summary>
        Daily = 1,
        Weekly = 2,
        AllTime = 3,
    }
}
