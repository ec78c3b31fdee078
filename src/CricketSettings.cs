using UnityEngine;

class CricketSettings {

	public const float ActivationTime = 2.5f;
	public const float TimeForBowlerToActivate = 1.0f;

	public const float BowlInterval = 3.2f;

	/// <summary>
	/// Indexed by round, 0 to 3, which matches MaxRound.
	/// </summary>
	public static readonly int[] RoundRunsRequired = new int[] {	50, 100, 150, 200 };
	public const int MaxOutsPerInning = 10;
	/// <summary>
	/// Rounds are counted from 0, so this is the fourth and last round.
	/// </summary>
	public const int MaxRound = 3;
	
	public const float TimeToPauseOnOut = 0;
	public const float TimeToPauseOnAdvanceRound = 2.5f;

	/// <summary>
	/// Runs one batter or all games together must reach for CK_SingleBatterScore and CK_TotalScore.
	/// </summary>
	public const int SingleBatterScoreForAchievement = 50;
	public const int TotalScoreForAchievement = 1000;


}
