/*
 * One achievement, with separate ids for lookup and for reporting, settable progress and
 * pending-report flag, a title and description, and Reset.
 */
namespace elbeRo.Social.Achievements
{
    public interface IAchievement
    {
        string AchievementsId { get; }
        string AchievementsReportId { get; }

        bool IsReportPending { get; set; }
        float Progress { get; set; }

        string Title { get; }
        string Description { get; }
		
        void Reset();
    }
}
