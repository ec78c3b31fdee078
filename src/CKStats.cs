/*
 * Holds per-game cricket counters and a high score; Reset zeroes the counters for a new game but
 * keeps HighScore and MaxRoundAchieved.
 */
using UnityEngine;

class CKStats {
	public int HighScore { get; set; }

	public int NumRuns { get; set; }

	public int NumOuts { get; set; }

	public int CurrentRound { get; set; }

	public bool MaxRoundAchieved { get; set; }

	public int CurrentHotStreak { get; set; }

	public int BestHotStreakThisGame {get; set; }

	public void Reset() {
		NumRuns = 0;
		NumOuts = 0;
		CurrentRound = 0;
		CurrentHotStreak = 0;
		BestHotStreakThisGame = 0;
	}
}
