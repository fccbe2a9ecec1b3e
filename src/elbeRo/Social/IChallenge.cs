namespace elbeRo.Social
{
    /// <summary>
    /// Marks a challenge a player can send on a social platform (an achievement or a leaderboard score).
    /// </summary>
    public interface IChallenge
    {
    }
}
