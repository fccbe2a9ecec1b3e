/*
 * Pooled challenge record holding one achievement id, which is cleared when it returns to the
 * pool.
 */
namespace elbeRo.Social
{
    public class AchievementChallenge : IChallenge, IPoolObject
    {
        public AchievementChallenge()
        {
        }

        public string AchievementId { get; set; }

        public void OnReturnedToPool()
        {
            AchievementId = null;
        }
    }
}
