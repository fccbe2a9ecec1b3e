namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Where a leaderboard listing starts.
    /// </summary>
    public enum LeaderboardStart
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 matches no member.
        /// </summary>
        TopScores = 1,
        PlayerCentered = 2,
    }
}
