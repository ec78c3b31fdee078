/// <summary>
/// Shared enums and delegate types for the parlour games. Achievements are grouped by game prefix.
/// Hit and target results use negative values for outs or misses and positive values for scoring
/// results. The delegates give the callback signatures for buttons and timers.
/// </summary>
public enum Achievement
{
    FB_ScoreOnFirstPuck,
    FB_TouchDownOffWall,
    FB_TouchDownOffDefender,
    FB_GoingUpIn10s,
    FB_Round1,
    FB_Round2,
    FB_Round3,
    FB_Round4,
    FB_TotalScore,

    BB_HitAHomeRun,
    BB_3ConsecutiveHomeRuns,
    BB_GrandSlam,
    BB_ExtraInnings,
    BB_Round1,
    BB_Round2,
    BB_Round3,
    BB_Round4,
    BB_TotalScore,

    GF_SinkABallUnderPar,
    GF_HitAHoleInOne,
    GF_3ConsecutiveHoleInOnes,
    GF_PerfectFirstRound,
    GF_9HoleInOnes,
    GF_Round1,
    GF_Round2,
    GF_Round3,
    GF_Round4,

    CK_HitASix,
    CK_ClearAllTargets,
    CK_Round1,
    CK_Round2,
    CK_Round3,
    CK_Round4,
    CK_TotalScore,
    CK_SingleBatterScore,
    CK_TwoTargetsOffOneBall
}
/// <summary>
/// The positive values equal the runs scored, and the negative values mark the two kinds of out, so
/// the sign alone tells scoring from an out.
/// </summary>
public enum CKTargetValue
{
    OutCaught = -1,
    OutBowled = -2,
    One = 1,
    Two = 2,
    Three = 3,
    Four = 4,
    Six = 6
}
/// <summary>
/// Hits count 1 to 4 for the bases gained. Out and Strike are negative so they stand apart from
/// scoring hits.
/// </summary>
public enum BaseHit
{
    Out = -1,
    Strike = -2,
    Single = 1,
    Double = 2,
    Triple = 3,
    HomeRun = 4,
    ExtraInning = 5
}
public enum ParlorGameState
{
    Deactivated,
    Activating,
    Playing,
    GameOver,
    Paused,
    Idle
}
public enum MenuTransitionMode
{
    Instant,
    SlideUp,
    SlideDown,
    Fade
}
/// <summary>
/// Values are spaced 0, 3 and 5 instead of running in sequence, so a priority can be compared as a
/// number.
/// </summary>
public enum SoundPriority
{
    Low = 0,
    Medium = 3,
    High = 5
}
public delegate void ButtonSelectDelegate();
public delegate void ButtonSelectDelegateAlt(bool altFunction);
public delegate void TimerDelegate();
