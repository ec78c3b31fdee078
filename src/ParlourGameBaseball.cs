using UnityEngine;

/// <summary>
/// The baseball booth: pitches come from BallSpawner, a hit ball scores the first RunTrigger it
/// enters, runners go round the bases, and NumOutsPerInning outs end the game unless an extra
/// inning was earned.
/// </summary>
public class ParlourGameBaseball : ParlourGame
{
    public PrefabSpawner BallSpawner;
    public Transform PitchTarget;     // the ball is thrown from the spawner towards this point
    public float PitchForce = 20f;
    public ScoreBarrelSystem RunsBarrel;
    public BaseLight[] BaseLights;    // first, second and third base

    private const int BasesLoaded = 14;  // bits 1 to 3 of _bases

    private enum BallState
    {
        Pitched,
        OutHit,         // hit from a CanBeHitDown area
        RunHit,
        Resolved
    }

    private BaseballStats _stats;
    private GameObject _activeBall;
    private BallState _ballState;
    private int _bases;             // bit 1 first base, bit 2 second, bit 3 third
    private int _homeRunsInARow;

    protected override void OnAwakeComplete()
    {
        SetBatter(GetComponentInChildren<BatterBase>());
        _gameRecords = new GameRecords("Baseball");
        _gameRecords.Load();
        _stats = new BaseballStats();
    }

    public override void OnStart()
    {
        base.OnStart();
        _gameState = ParlorGameState.Idle;
    }

    public override void OnParlourGameActivated()
    {
        // Insert Coin finds the booth still paused from OnStart; a restart has resumed it already.
        if(_batter.Paused)
        {
            ResumeGame();
        }
        ResetPlay();
        _gameState = ParlorGameState.Activating;
        PlaySound(BaseballSoundList.Instance.PlayBall);
        GLTimer.CreateTimer(gameObject, StartPlaying, BaseballSettings.ActivationTime);
    }

    public override void OnParlourGameReset()
    {
        _gameState = ParlorGameState.Idle;
        ResetPlay();
        GameSettings.ParlourMenu.DisableGameOverMenu();
    }

    private void ResetPlay()
    {
        _stats.Reset();
        _homeRunsInARow = 0;
        _ballState = BallState.Resolved;
        SetBases(0);
        RunsBarrel.Value = 0;
    }

    private void StartPlaying()
    {
        _gameState = ParlorGameState.Playing;
        GLTimer.CreateTimer(gameObject, Pitch, BaseballSettings.FirstBallSpawnTime);
    }

    public bool IsActiveBall(GameObject obj)
    {
        return obj == _activeBall;
    }

    public bool IsBat(GameObject obj)
    {
        return obj == _batter.Bat;
    }

    public float GetSwingPercent()
    {
        return _batter.GetSwingPercent();
    }

    public void OnPotentialOutHit()
    {
        _ballState = BallState.OutHit;
    }

    public void OnPotentialRunScoringHit()
    {
        _ballState = BallState.RunHit;
    }

    private void Pitch()
    {
        if(_gameState != ParlorGameState.Playing)
            return;

        // The last ball reached no trigger: hit down it is an out, hit elsewhere a foul.
        if(_ballState == BallState.OutHit)
        {
            Out(BaseballSoundList.Instance.OnOut);
            if(_gameState != ParlorGameState.Playing)
                return;
        }

        if(_activeBall != null)
            Destroy(_activeBall);

        _activeBall = BallSpawner.SpawnPrefab();
        _ballState = BallState.Pitched;
        Vector3 direction = (PitchTarget.position - _activeBall.transform.position).normalized;
        _activeBall.rigidbody.AddForce(direction * PitchForce, ForceMode.Impulse);
        PlaySound(BaseballSoundList.Instance.BallSpawn);

        int round = _stats.CurrentRound;
        GLTimer.CreateTimer(gameObject, Pitch, Random.Range(BaseballSettings.BallSpawnTimeMins[round], BaseballSettings.BallSpawnTimeMaxes[round]));
    }

    /// <summary>
    /// Only the first trigger counts: the strike zone for a pitch not hit, any other for a hit ball.
    /// </summary>
    public void OnBallEnteredRunTrigger(RunTrigger trigger)
    {
        if(_gameState != ParlorGameState.Playing || _ballState == BallState.Resolved)
            return;

        bool pitched = _ballState == BallState.Pitched;
        if(pitched != (trigger.Hit == BaseHit.Strike))
            return;

        _ballState = BallState.Resolved;
        if(pitched)
        {
            Strike();
            return;
        }

        if(trigger is OutTrigger)
        {
            Out(BaseballSoundList.Instance.OnOut);
            return;
        }

        AddToHotStreak();
        _stats.NumStrikes = 0;     // the batter is on base; the next comes up
        if(trigger.Hit == BaseHit.ExtraInning)
        {
            _homeRunsInARow = 0;
            _stats.ExtraInning = true;
            PlaySound(BaseballSoundList.Instance.ExtraInningEnabled);
            return;
        }

        BaseHitScored((int)trigger.Hit);
    }

    private void AddToHotStreak()
    {
        _stats.CurrentHotStreak++;
        _stats.BestHotStreakThisGame = Mathf.Max(_stats.BestHotStreakThisGame, _stats.CurrentHotStreak);
    }

    private void EndHotStreak()
    {
        _stats.CurrentHotStreak = 0;
        _homeRunsInARow = 0;
    }

    /// <summary>
    /// The batter, at bit 0, and every runner move that many bases; those past third score.
    /// </summary>
    private void BaseHitScored(int numBases)
    {
        bool homeRun = numBases == (int)BaseHit.HomeRun;
        if(homeRun)
        {
            AchievementSystem.UnlockAchievement(Achievement.BB_HitAHomeRun);
            if(_bases == BasesLoaded)
                AchievementSystem.UnlockAchievement(Achievement.BB_GrandSlam);
            if(++_homeRunsInARow >= 3)
                AchievementSystem.UnlockAchievement(Achievement.BB_3ConsecutiveHomeRuns);
            PlaySound(BaseballSoundList.Instance.HomeRunStinger);
        }
        else
        {
            _homeRunsInARow = 0;
        }

        int moved = (_bases | 1) << numBases;
        SetBases(moved & BasesLoaded);

        int runs = 0;
        for(int scored = moved >> 4; scored != 0; scored >>= 1)
        {
            if((scored & 1) != 0)
            {
                runs++;
                GLTimer.CreateTimer(gameObject, ScoreRun, BaseballSettings.TimeToRunBetweenBases * runs);
            }
        }

        if(homeRun)
        {
            foreach(BaseLight baseLight in BaseLights)
                baseLight.StrobeFlash();
        }
    }

    private void SetBases(int bases)
    {
        _bases = bases;
        for(int i = 0; i < BaseLights.Length; i++)
        {
            BaseLights[i].LightIsOn = (bases & (2 << i)) != 0;
        }
    }

    private void ScoreRun()
    {
        if(_gameState != ParlorGameState.Playing)
            return;

        _stats.NumRuns++;
        RunsBarrel.Value = _stats.NumRuns;
        PlaySound(BaseballSoundList.Instance.RunScored);

        if(_stats.MaxRoundAchieved || _stats.NumRuns < BaseballSettings.RoundRunsRequired[_stats.CurrentRound])
            return;

        AchievementSystem.UnlockAchievement(Achievement.BB_Round1 + _stats.CurrentRound);
        if(_stats.CurrentRound == BaseballSettings.MaxRound)
        {
            _stats.MaxRoundAchieved = true;
            return;
        }

        _stats.CurrentRound++;
        DisplayRoundSuper(_stats.CurrentRound);
    }

    private void Strike()
    {
        EndHotStreak();
        _stats.NumStrikes++;
        if(_stats.NumStrikes < BaseballSettings.NumStrikesPerOut)
        {
            PlaySound(BaseballSoundList.Instance.OnStrike);
            return;
        }

        Out(BaseballSoundList.Instance.Strike3);
    }

    private void Out(AudioClip sound)
    {
        PlaySound(sound);
        EndHotStreak();
        // A new batter comes up.
        _stats.NumStrikes = 0;
        _stats.NumOuts++;
        if(_stats.NumOuts < BaseballSettings.NumOutsPerInning)
            return;

        if(!_stats.ExtraInning)
        {
            GameOver();
            return;
        }

        // The earned extra inning goes on once, with no outs and the bases cleared.
        _stats.ExtraInning = false;
        _stats.NumOuts = 0;
        SetBases(0);
        AchievementSystem.UnlockAchievement(Achievement.BB_ExtraInnings);
    }

    private void GameOver()
    {
        _gameState = ParlorGameState.GameOver;
        PlaySound(BaseballSoundList.Instance.GameOver);

        int score = _stats.NumRuns;
        _gameRecords.LastScore = score;
        _gameRecords.TotalScore += score;
        _gameRecords.GamesPlayed++;
        _gameRecords.HighScore = Mathf.Max(_gameRecords.HighScore, score);
        _gameRecords.HotStreak = Mathf.Max(_gameRecords.HotStreak, _stats.BestHotStreakThisGame);
        _gameRecords.Save();

        if(_gameRecords.TotalScore >= BaseballSettings.TotalScoreForAchievement)
            AchievementSystem.UnlockAchievement(Achievement.BB_TotalScore);

        GameSettings.ParlourMenu.OnGameOver();
    }
}
