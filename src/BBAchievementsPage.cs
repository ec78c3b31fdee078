/// <summary>
/// Fills the baseball achievements page by overriding InitializePage and calling AddAchievement
/// once for each of the nine BB_ achievements, in the order listed.
/// </summary>
public class BBAchievementsPage : AchievementsPage 
{

    protected override void InitializePage()
    {
        AddAchievement(Achievement.BB_HitAHomeRun);
        AddAchievement(Achievement.BB_3ConsecutiveHomeRuns);
        AddAchievement(Achievement.BB_GrandSlam);
        AddAchievement(Achievement.BB_ExtraInnings);
        AddAchievement(Achievement.BB_TotalScore);
        AddAchievement(Achievement.BB_Round1);
        AddAchievement(Achievement.BB_Round2);
        AddAchievement(Achievement.BB_Round3);
        AddAchievement(Achievement.BB_Round4);
    }
}
