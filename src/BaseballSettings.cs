/// <summary>
/// Holds the baseball game's tuning values: round limit, timings, strikes per out, the runs target
/// for BB_TotalScore, and four-entry tables of runs required and minimum and maximum ball spawn
/// times. NumOutsPerInning alone is a writable static rather than a constant.
/// </summary>
internal class BaseballSettings
{
    public const int MaxRound = 3;
    public const float ActivationTime = 2.5f;
    public const float FirstBallSpawnTime = 1.5f;
    public const int NumStrikesPerOut = 3;
    public const float TimeToRunBetweenBases = 0.25f;
    /// <summary>
    /// Runs of all games together that BB_TotalScore asks for.
    /// </summary>
    public const int TotalScoreForAchievement = 250;

    public static readonly int[] RoundRunsRequired = { 5, 15, 25, 50 };
    public static readonly float[] BallSpawnTimeMins = { 1.8f, 1.5f, 0.5f, 0.5f };
    public static readonly float[] BallSpawnTimeMaxes = { 2.2f, 1.9f, 2f, 1.5f };
    public static int NumOutsPerInning = 3;  
}
