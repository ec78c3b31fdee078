/*
 * Plays the cricket booth. Play moves one booth right from booth select and inserts a coin. Tests
 * then either let the bowler bowl and slide a finger across, or fake strikes by calling a target's
 * OnCollisionStart with a copied ball and stepping one frame. ScoreTo keeps hitting random targets
 * while the runs barrel is below a total, so it can overshoot. Checks cover runs, outs, which
 * target values stand open per round, achievements, PlayerPrefs records and the restart.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The cricket booth through the host and the rules of its game.</summary>
public class CricketTests
{
	/// <summary>At booth select, over to the cricket booth, in, Insert Coin and on till it plays.</summary>
	static ParlourGameCricket Play()
	{
		Game.Start();
		Game.Tap("RightArrow");
		Player.Wait(1);
		Game.Enter();
		Game.Tap("InsertCoin");
		Player.Wait(2.5f);
		return (ParlourGameCricket)GameSettings.CurrentGame;
	}

	/// <summary>A copy of the booth's own ball, held still at a hit's speed.</summary>
	static GameObject NewBall()
	{
		var ball = (GameObject)Object.Instantiate(Host.All<CKThrower>()[0].Prefab);
		// Kinematic keeps the copy still under physics. The +z velocity is the direction of a
		// struck ball, opposite to a bowled one, which WaitForBowl finds by negative z.
		ball.rigidbody.velocity = new Vector3(0, 0, 20);
		ball.rigidbody.isKinematic = true;
		return ball;
	}

	/// <summary>A ball strikes the target as the physics step reports it, then a frame runs.</summary>
	static void Hit(CKTarget target, GameObject ball = null)
	{
		// Passing the same ball twice makes one ball strike two targets, which the
		// TwoTargetsOffOneBall check relies on.
		target.OnCollisionStart(new Collision { collider = (ball ?? NewBall()).collider });
		Host.Step();
	}

	static void ScoreTo(ParlourGameCricket game, int runs)
	{
		while (game.RunsBarrel.Value < runs) Hit(game.Targets.GetRandomTarget());
	}

	static int Open(ParlourGameCricket game, CKTargetValue value)
	{
		// Counts targets that are open and carry the value, whether or not they are currently
		// raised.
		return game.Targets.GetComponentsInChildren<CKTarget>().Count(t => t.IsOpen && t.TargetValue == value);
	}

	static bool Unlocked(Achievement a) { return AchievementSystem.IsUnlocked(a); }

	[Fact]
	public void BowlerBowlsAndATimedSlideHitsASixWhileAMissHitsTheWicket()
	{
		var game = Play();
		WaitForBowl();
		// 0.72 s after the ball is bowled, a fast 400-pixel rightward slide meets it.
		Player.Wait(0.72f);
		Player.Drag(312, 139, 712, 139, 0.04f);
		Player.Wait(1.5f);
		Assert.Equal(6, game.RunsBarrel.Value);
		Assert.True(Unlocked(Achievement.CK_HitASix));

		WaitForBowl();
		// With no slide the ball reaches the wicket, which is one out, and play goes on.
		Player.Wait(1.5f);
		Assert.Equal(1, game.OutsBarrel.Value);
		Assert.Equal(ParlorGameState.Playing, game.GameState);
	}

	/// <summary>
	/// Steps frames until some ball is free of kinematic hold and moving toward −z, that is,
	/// bowled.
	/// </summary>
	static void WaitForBowl()
	{
		while (!Host.All<CKBall>().Any(b => !b.rigidbody.isKinematic && b.rigidbody.velocity.z < 0)) Host.Step();
	}

	[Fact]
	public void TargetsScoreTheirRunsAndAllComeBackUpOnceCleared()
	{
		var game = Play();
		var ball = NewBall();
		Hit(game.Targets.GetRandomTarget(), ball);
		Assert.False(Unlocked(Achievement.CK_TwoTargetsOffOneBall));
		Hit(game.Targets.GetRandomTarget(), ball);
		Assert.True(Unlocked(Achievement.CK_TwoTargetsOffOneBall));

		while (!Unlocked(Achievement.CK_ClearAllTargets)) Hit(game.Targets.GetRandomTarget());
		// Round 0 holds four twos, two fours and two sixes.
		Assert.Equal(28, game.RunsBarrel.Value);
		Assert.True(Unlocked(Achievement.CK_HitASix));
		Player.Wait(3);
		Assert.True(game.Targets.GetComponentsInChildren<CKTarget>().Where(t => t.IsOpen).All(t => t.TargetIsActive || t.IsStaticTarget));
		// The eight active score targets are four twos, two fours and two sixes back up; catch
		// targets are not counted.
		Assert.Equal(8, game.Targets.GetNumberOfActiveScoreTargets());
	}

	[Fact]
	public void RoundsBringTheirTargetsAndHitsWaitWhileTheRoundAdvances()
	{
		var game = Play();
		Assert.Equal(new[] { 4, 2, 2, 2 }, new[] { Open(game, CKTargetValue.Two), Open(game, CKTargetValue.Four), Open(game, CKTargetValue.Six), Open(game, CKTargetValue.OutCaught) });
		ScoreTo(game, 50);
		// Reaching 50 runs starts a round advance. The hit below, made during it, adds no runs.
		Assert.True(game.AdvancingRound);
		Assert.True(Unlocked(Achievement.CK_Round1));
		Assert.True(Unlocked(Achievement.CK_SingleBatterScore));
		int runs = game.RunsBarrel.Value;
		Hit(game.Targets.GetRandomTarget());
		Assert.Equal(runs, game.RunsBarrel.Value);

		Player.Wait(2.5f);
		Assert.False(game.AdvancingRound);
		// Round 1 brings four catch targets where round 0 had two.
		Assert.Equal(4, Open(game, CKTargetValue.OutCaught));
		ScoreTo(game, 100);
		Player.Wait(2.5f);
		Assert.Equal(new[] { 2, 4 }, new[] { Open(game, CKTargetValue.Two), Open(game, CKTargetValue.Six) });

		ScoreTo(game, 200);
		Assert.True(Unlocked(Achievement.CK_Round4));
		Assert.False(game.AdvancingRound);
	}

	[Fact]
	public void CatchesAndTheWicketAreOutsAndANewBatterStartsFromNothing()
	{
		var game = Play();
		ScoreTo(game, 40);
		var ball = NewBall();
		// A catch on a moving out target counts one out and removes the ball.
		Hit(game.Targets.MovingOuts[0], ball);
		Assert.Equal(1, game.OutsBarrel.Value);
		Assert.True(ball == null);

		Host.All<CKWicket>()[0].OnTriggerStart(NewBall().collider);
		Assert.Equal(2, game.OutsBarrel.Value);
		ScoreTo(game, 80);
		// After the outs, ScoreTo(80) adds only about 40 runs for the new batter, so the
		// single-batter achievement that 50 runs earned elsewhere stays locked.
		Assert.False(Unlocked(Achievement.CK_SingleBatterScore));
	}

	[Fact]
	public void TheTenthOutEndsTheGameSavesTheRecordsAndRestartStartsAfresh()
	{
		var game = Play();
		ScoreTo(game, 6);
		// Nine wickets leave one to spare, so the hit after them still scores and play goes on.
		for (int i = 0; i < 9; i++) game.OnWicketHit();
		Hit(game.Targets.GetRandomTarget());
		Assert.Equal(ParlorGameState.Playing, game.GameState);
		game.OnWicketHit();
		Assert.Equal(ParlorGameState.GameOver, game.GameState);
		// A wicket after game over changes nothing, and outs stay at 10.
		game.OnWicketHit();
		Assert.Equal(10, game.OutsBarrel.Value);
		// The records are saved in PlayerPrefs under keys prefixed "Cricket_".
		Assert.Equal(new[] { 8, 8, 1, 3 }, new[] { "highScore", "totalScore", "gamesPlayed", "hotStreak" }.Select(k => PlayerPrefs.GetInt("Cricket_" + k)));

		Player.Wait(4);
		Assert.True(GUIScreenParent.GetInstance().GameOver.enabled);
		Game.TapTicket(Game.UpperStrip);
		Assert.False(GUIScreenParent.GetInstance().GameOver.enabled);
		Assert.Equal(ParlorGameState.Activating, game.GameState);
		Assert.Equal(0, game.OutsBarrel.Value + game.RunsBarrel.Value);
		Assert.Equal(Quaternion.identity, game.Bowler.RotatingBody.transform.localRotation);
	}

	[Fact]
	public void TheBowlersResetCancelsItsPendingReturnToReady()
	{
		var game = Play();
		WaitForBowl();
		Player.Wait(0.5f);
		// Left alone, the return would be due 1.2 s on and hand the spawner a new ball a second
		// after that, before the next bowl falls due.
		game.Bowler.OnParlourGameReset();
		Player.Wait(2.4f);
		// No ball reached the spawner, so the reset dropped the pending return.
		Assert.Equal(0, game.Bowler.BallSpawner.transform.childCount);
	}
}
