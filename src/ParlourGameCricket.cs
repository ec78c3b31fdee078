using UnityEngine;

/// <summary>
/// The cricket booth: the bowler bowls every BowlInterval, targets score runs, fielders and the
/// wicket take outs, and MaxOutsPerInning outs end the game.
/// </summary>
public class ParlourGameCricket : ParlourGame {

	public CKBowler Bowler;
	public CKTargetParent Targets;
	public ScoreBarrelSystem RunsBarrel;
	public ScoreBarrelSystem OutsBarrel;

	CKStats _stats;
	int _batterRuns = 0;
	bool _advancingRound = false;
	GLTimer _bowlTimer;
	bool _bowlDue = false;
	GameObject _heldBall;

	/// <summary>
	/// True while the round super shows; targets ignore hits then.
	/// </summary>
	public bool AdvancingRound {
		get {
			return _advancingRound;
		}
	}

	override protected void OnAwakeComplete() {
		SetBatter(GetComponentInChildren<BatterBase>());
		_gameRecords = new GameRecords("Cricket");
		_gameRecords.Load();
		_stats = new CKStats();
	}

	override public void OnStart() {
		base.OnStart();
		// Entered but not started, as ParlourMenuManager reads it.
		_gameState = ParlorGameState.Idle;
	}

	override public void OnParlourGameActivated() {
		// Insert Coin finds the booth still paused from OnStart; a restart has resumed it already.
		if (_batter.Paused) {
			ResumeGame();
		}
		ResetStats();
		_gameState = ParlorGameState.Activating;
		GLTimer.CreateTimer(gameObject, StartPlaying, CricketSettings.ActivationTime);
	}

	override public void OnParlourGameReset() {
		_gameState = ParlorGameState.Idle;
		ResetStats();
		GameSettings.ParlourMenu.DisableGameOverMenu();
	}

	void ResetStats() {
		_stats.Reset();
		_batterRuns = 0;
		_advancingRound = false;
		_bowlDue = false;
		RunsBarrel.Value = 0;
		OutsBarrel.Value = 0;
	}

	void StartPlaying() {
		_gameState = ParlorGameState.Playing;
		Targets.ActivateAllTargetsForRound(_stats.CurrentRound);
		Targets.SetMovingOutsOpen(true);
		_bowlTimer = GLTimer.CreateTimer(gameObject, () => _bowlDue = true, CricketSettings.TimeForBowlerToActivate, true, CricketSettings.BowlInterval);
	}

	/// <summary>
	/// Sent by the bowler's CKThrower with each ball it holds ready.
	/// </summary>
	public void MSG_BallSpawned(GameObject ball) {
		_heldBall = ball;
	}

	override public void OnFixedUpdate() {
		// The bowler can still be walking back when the interval is up: it bowls once it holds a
		// ball, or it would wind up empty-handed and never be ready again.
		if (_bowlDue && _heldBall != null && _gameState == ParlorGameState.Playing && !_advancingRound) {
			_bowlDue = false;
			_heldBall = null;
			Bowler.StartBowl();
		}
	}

	public void OnHitTarget(GameObject ball, CKTarget target) {
		if (_gameState != ParlorGameState.Playing) {
			return;
		}

		if (++ball.GetComponentInChildren<CKBall>().NumTargetsHit == 2) {
			AchievementSystem.UnlockAchievement(Achievement.CK_TwoTargetsOffOneBall);
		}

		if (target.TargetValue <= CKTargetValue.OutCaught) {
			// The fielder holds the ball, so it scores nothing more.
			Destroy(ball);
			Out();
			return;
		}

		AddRuns((int)target.TargetValue);
	}

	public void OnWicketHit() {
		if (_gameState == ParlorGameState.Playing) {
			Out();
		}
	}

	void AddRuns(int runs) {
		int required = CricketSettings.RoundRunsRequired[_stats.CurrentRound];
		// Runs only grow, so each round's total is crossed once a game, the last one included.
		bool roundReached = _stats.NumRuns < required && _stats.NumRuns + runs >= required;

		_stats.NumRuns += runs;
		RunsBarrel.Value = _stats.NumRuns;
		_batterRuns += runs;
		_stats.CurrentHotStreak++;
		_stats.BestHotStreakThisGame = Mathf.Max(_stats.BestHotStreakThisGame, _stats.CurrentHotStreak);
		PlaySound(CKSoundList.Instance.OnHitTarget);

		if (runs == (int)CKTargetValue.Six) {
			PlaySound(CKSoundList.Instance.HitASix);
			AchievementSystem.UnlockAchievement(Achievement.CK_HitASix);
		}

		if (_batterRuns >= CricketSettings.SingleBatterScoreForAchievement) {
			AchievementSystem.UnlockAchievement(Achievement.CK_SingleBatterScore);
		}

		if (Targets.GetNumberOfActiveScoreTargets() == 0) {
			AchievementSystem.UnlockAchievement(Achievement.CK_ClearAllTargets);
			// Next step, once the struck target has started its spin away.
			GLTimer.CreateTimer(gameObject, RaiseTargets, 0f);
		}

		if (roundReached) {
			AdvanceRound();
		}
	}

	void AdvanceRound() {
		AchievementSystem.UnlockAchievement(Achievement.CK_Round1 + _stats.CurrentRound);
		if (_stats.CurrentRound == CricketSettings.MaxRound) {
			_stats.MaxRoundAchieved = true;
			return;
		}

		_stats.CurrentRound++;
		_advancingRound = true;
		_bowlTimer.AddSeconds(CricketSettings.TimeToPauseOnAdvanceRound);
		DisplayRoundSuper(_stats.CurrentRound);
		GLTimer.CreateTimer(gameObject, EndAdvancingRound, CricketSettings.TimeToPauseOnAdvanceRound);
	}

	void EndAdvancingRound() {
		_advancingRound = false;
		RaiseTargets();
	}

	/// <summary>
	/// Brings up every target of the current round and no other; a target still spinning away
	/// comes back up too.
	/// </summary>
	void RaiseTargets() {
		Targets.DeactivateScoreTargets();
		Targets.ActivateAllTargetsForRound(_stats.CurrentRound);
	}

	void Out() {
		PlaySound(CKSoundList.Instance.Howzat);
		PlaySound(CKSoundList.Instance.OnOut);
		_stats.NumOuts++;
		OutsBarrel.Value = _stats.NumOuts;
		// A new batter comes in.
		_stats.CurrentHotStreak = 0;
		_batterRuns = 0;

		if (_stats.NumOuts >= CricketSettings.MaxOutsPerInning) {
			GameOver();
			return;
		}

		_bowlTimer.AddSeconds(CricketSettings.TimeToPauseOnOut);
	}

	void GameOver() {
		Bowler.StopSwing();
		Targets.DeactivateScoreTargets();
		Targets.DeactivateFielders();
		Targets.SetMovingOutsOpen(false);
		_gameState = ParlorGameState.GameOver;
		PlaySound(CKSoundList.Instance.GameOver);

		_gameRecords.LastScore = _stats.NumRuns;
		_gameRecords.TotalScore += _stats.NumRuns;
		_gameRecords.GamesPlayed++;
		_gameRecords.HighScore = Mathf.Max(_gameRecords.HighScore, _stats.NumRuns);
		_gameRecords.HotStreak = Mathf.Max(_gameRecords.HotStreak, _stats.BestHotStreakThisGame);
		_gameRecords.Save();

		if (_gameRecords.TotalScore >= CricketSettings.TotalScoreForAchievement) {
			AchievementSystem.UnlockAchievement(Achievement.CK_TotalScore);
		}

		GameSettings.ParlourMenu.OnGameOver();
	}
}
