/*
 * Plays the baseball booth through the harness. Each test boots the game and inserts a coin. It
 * then either swings the knob with a screen drag or feeds hits straight into the booth's handlers,
 * and checks bases, strikes, outs, runs, rounds, achievements and saved records. Hit fakes each
 * ball by calling OnPotentialRunScoringHit and then OnBallEnteredRunTrigger with the trigger named
 * like the BaseHit. Counters in the booth's private _stats object are read by reflection, and the
 * bases are read as a string of lit and dark lights.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The baseball booth as the host builds it: pitches, the knob's swing, and the rules.</summary>
public class BaseballTests
{
	ParlourGameBaseball _game;

	/// <summary>Enters the baseball booth, inserts a coin and waits until play starts; the first pitch comes 1.4 s later.</summary>
	void Play()
	{
		Game.Start();
		Game.Enter();
		Game.Tap("InsertCoin");
		Player.Wait(2.3f);
		_game = (ParlourGameBaseball)GameSettings.CurrentGame;
		Assert.Equal(ParlorGameState.Playing, _game.GameState);
	}

	/// <summary>A hit ball entering the trigger named after hit (Out is the OutTrigger).</summary>
	void Hit(params BaseHit[] hits)
	{
		foreach (var hit in hits)
		{
			_game.OnPotentialRunScoringHit();
			_game.OnBallEnteredRunTrigger(Game.Find<RunTrigger>(hit.ToString()));
		}
	}

	int Stat(string name)
	{
		// GetField gives null when no private _stats field exists, so the next call throws. The
		// property's value is converted to int whatever its numeric type.
		object stats = typeof(ParlourGameBaseball).GetField("_stats", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_game);
		return Convert.ToInt32(stats.GetType().GetProperty(name).GetValue(stats));
	}

	/// <summary>
	/// Gives one character per light in BaseLights order, 'x' for lit and '-' for dark, so "x-x"
	/// means the first and last bases hold runners.
	/// </summary>
	string Bases() { return string.Concat(_game.BaseLights.Select(b => b.LightIsOn ? "x" : "-")); }

	[Fact]
	public void APitchHitByAKnobSwingTimedToItRunsABaseAndOneLeftAloneIsAStrike()
	{
		Play();
		Player.Wait(1.7f);
		// The drag comes 1.7 s into play, 0.3 s after the first pitch, and runs 100 pixels right
		// in 0.1 s so the swing meets the ball.
		Player.Drag(780, 180, 880, 180, 0.1f);
		Assert.True(_game.GetBatter().IsSwinging());
		Player.Wait(1);
		Assert.Contains("x", Bases());
		Assert.Equal(0, Stat("NumStrikes"));
		// With no swing the next pitch goes by and counts as a strike.
		Player.Wait(2);
		Assert.Equal(1, Stat("NumStrikes"));
	}

	[Fact]
	public void RunnersMoveAsManyBasesAsTheHitAndScoreTimeToRunBetweenBasesApart()
	{
		Play();
		Hit(BaseHit.Single, BaseHit.Double);
		// The single puts a runner on first ("x--"). The double moves him two bases to third and
		// puts the batter on second.
		Assert.Equal("-xx", Bases());
		Hit(BaseHit.Single);
		// The runner on third scores, second moves to third and the batter takes first; the run
		// shows on the barrel within 0.3 s.
		Assert.Equal("x-x", Bases());
		Player.Wait(0.3f);
		Assert.Equal(1, _game.RunsBarrel.Value);
		// The triple scores the runners on first and third and leaves the batter on third. Their
		// two runs land about 0.25 s apart, hence the checks at 0.3 s and 0.55 s. The hot streak
		// of 4 is the four hits in a row.
		Hit(BaseHit.Triple);
		Assert.Equal("--x", Bases());
		Player.Wait(0.3f);
		Assert.Equal(2, Stat("NumRuns"));
		Player.Wait(0.25f);
		Assert.Equal(3, Stat("NumRuns"));
		Assert.Equal(4, Stat("BestHotStreakThisGame"));
	}

	[Fact]
	public void AHomeRunWithTheBasesLoadedIsAGrandSlamAndThreeInARowUnlockTheirAchievement()
	{
		Play();
		Hit(BaseHit.Single, BaseHit.HomeRun, BaseHit.Single, BaseHit.Single, BaseHit.Single);
		Assert.True(AchievementSystem.IsUnlocked(Achievement.BB_HitAHomeRun));
		Assert.False(AchievementSystem.IsUnlocked(Achievement.BB_GrandSlam));
		Hit(BaseHit.HomeRun, BaseHit.HomeRun);
		Assert.True(AchievementSystem.IsUnlocked(Achievement.BB_GrandSlam));
		Assert.False(AchievementSystem.IsUnlocked(Achievement.BB_3ConsecutiveHomeRuns));
		Assert.True(_game.BaseLights.All(b => b.LightIsOn));
		Hit(BaseHit.HomeRun);
		Assert.True(AchievementSystem.IsUnlocked(Achievement.BB_3ConsecutiveHomeRuns));
		Player.Wait(1.1f);
		// The 8 runs are 2 from the first homer, 4 from the grand slam and 1 each from the two
		// solo homers, counted out over 1.1 s.
		Assert.Equal(8, Stat("NumRuns"));
		Assert.Equal("---", Bases());
	}

	[Fact]
	public void AHitClearsTheStrikesAndThreeStrikesOrABallHitDownThatReachesNoTriggerMakeAnOut()
	{
		Play();
		// By 2.2 s into play the first pitch has passed unswung, so one strike is counted.
		Player.Wait(2.2f);
		Assert.Equal(1, Stat("NumStrikes"));
		Hit(BaseHit.Single);
		Assert.Equal(0, Stat("NumStrikes"));
		// This run-scoring hit never enters a run trigger. After 6.2 s it becomes an out, which
		// clears the strikes and the current hot streak.
		_game.OnPotentialRunScoringHit();
		Player.Wait(6.2f);
		Assert.Equal(1, Stat("NumOuts"));
		Assert.Equal(0, Stat("NumStrikes"));
		Assert.Equal(0, Stat("CurrentHotStreak"));
		Assert.Equal(1, Stat("BestHotStreakThisGame"));
		_game.OnPotentialOutHit();
		Player.Wait(1.7f);
		Assert.Equal(2, Stat("NumOuts"));
	}

	[Fact]
	public void AnEarnedExtraInningGoesOnOnceWithTheOutsAndBasesCleared()
	{
		Play();
		// The ExtraInning trigger earns one extra inning, so the third out clears outs and bases
		// instead of ending the game. The next three outs end it.
		Hit(BaseHit.ExtraInning, BaseHit.Single, BaseHit.Out, BaseHit.Out, BaseHit.Out);
		Assert.Equal(ParlorGameState.Playing, _game.GameState);
		Assert.Equal(0, Stat("NumOuts"));
		Assert.Equal("---", Bases());
		Assert.True(AchievementSystem.IsUnlocked(Achievement.BB_ExtraInnings));
		Hit(BaseHit.Out, BaseHit.Out, BaseHit.Out);
		Assert.Equal(ParlorGameState.GameOver, _game.GameState);
	}

	[Fact]
	public void EachRoundsRunsMoveToTheNextRoundWithItsSuperUpToTheLast()
	{
		Play();
		// Home runs hit in each batch, paired with the round index expected after it; the fourth
		// and fifth batches both leave round 3.
		int[] homeRuns = { 4, 1, 10, 10, 25 }, rounds = { 0, 1, 2, 3, 3 };
		for (int i = 0; i < homeRuns.Length; i++)
		{
			Hit(Enumerable.Repeat(BaseHit.HomeRun, homeRuns[i]).ToArray());
			Player.Wait(0.3f);
			Assert.Equal(rounds[i], Stat("CurrentRound"));
			// Enum arithmetic: for i = 0, BB_Round1 must still be locked; for i ≥ 1, the
			// achievement i − 1 places after BB_Round1 must be unlocked.
			Assert.Equal(i > 0, AchievementSystem.IsUnlocked(Achievement.BB_Round1 + Math.Max(0, i - 1)));
		}
		Assert.Contains("animation RoundSuper", Player.Look());
		Assert.Equal(1, Stat("MaxRoundAchieved"));
	}

	[Fact]
	public void GameOverKeepsTheRecordsAndRestartPlaysAfresh()
	{
		Play();
		Hit(BaseHit.HomeRun, BaseHit.HomeRun, BaseHit.Single, BaseHit.Out, BaseHit.Out);
		Player.Wait(1.2f);
		Hit(BaseHit.Out);
		Assert.Equal(ParlorGameState.GameOver, _game.GameState);
		Assert.Contains("sound GameOver", Player.Look());
		Player.Wait(1.9f);
		Assert.False(Game.Menus.GameOverTicketMenu.IsOpen);
		Player.Wait(1.6f);
		string screen = Player.Look();
		Assert.Contains("gui GameOver", screen);
		Assert.DoesNotContain("gui DisplayMenu", screen);
		Assert.True(Game.Menus.GameOverTicketMenu.IsOpen && Game.Menus.HighScoreTicketMenu.IsOpen);
		Game.TapTicket(Game.UpperStrip);
		Assert.Equal(ParlorGameState.Activating, _game.GameState);
		Assert.DoesNotContain("gui GameOver", Player.Look());
		Assert.Equal(0, _game.RunsBarrel.Value);
		Player.Wait(2.5f);
		Hit(BaseHit.HomeRun, BaseHit.Out, BaseHit.Out);
		Player.Wait(0.3f);
		Hit(BaseHit.Out);
		var records = new GameRecords("Baseball");
		records.Load();
		// The first game's two homers score 2, and homer, homer, single make a hot streak of 3.
		// The second game scores 1, giving last 1, total 3, 2 games, high 2 and streak 3.
		Assert.Equal(new[] { 1, 3, 2, 2, 3 }, new[] { records.LastScore, records.TotalScore, records.GamesPlayed, records.HighScore, records.HotStreak });
	}
}
