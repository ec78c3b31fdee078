/// <summary>
/// Per-game counters for runs, strikes, outs, round, extra inning and hot streaks. Reset zeroes
/// every counter except HighScore, which carries over between games.
/// </summary>
class BaseballStats
{
    public int HighScore { get; set; }

    public int NumRuns { get; set; }
    public int NumStrikes { get; set; }
    public int NumOuts { get; set; }
    public bool ExtraInning { get; set; }
    public int CurrentRound { get; set; }
    public bool MaxRoundAchieved { get; set; }
    public int CurrentHotStreak { get; set; }
    public int BestHotStreakThisGame { get; set; }

    public void Reset()
    {
        NumRuns = 0;
        NumStrikes = 0;
        NumOuts = 0;
        ExtraInning = false;
        CurrentRound = 0;
        MaxRoundAchieved = false;
        CurrentHotStreak = 0;
        BestHotStreakThisGame = 0;
    }
}
