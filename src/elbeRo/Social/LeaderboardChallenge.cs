/*
 * Pooled challenge holding a leaderboard id and a score, reset to null and zero when it returns to
 * the pool.
 */
namespace elbeRo.Social
{
    public class LeaderboardChallenge : IChallenge, IPoolObject
    {
        public LeaderboardChallenge()
        {
        }

        public string LeaderboardId { get; set; }

        public int Score { get; set; }

        public void OnReturnedToPool()
        {
            Score = 0;
            LeaderboardId = null;
        }
    }
}
