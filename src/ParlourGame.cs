/*
 * Base class for a parlour booth game. At awake it turns the children of CameraPositionParent into
 * camera poses sorted by name, destroys that parent, and moves the main camera to the current
 * pose. It also hides the rules, records and logo GUI until they are shown. Pause, reset, activate
 * and deactivate calls are passed to every GameBehaviour in its hierarchy, including inactive
 * ones. Subclasses hook in through OnAwakeComplete and fill _gameRecords for UpdateRecordsPage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ParlourGame : ParlourBooth
{
    #region Member Data
    public GameObject CameraPositionParent;
    public GUITexture GameLogo;
    public Texture GameHints;
    public GUITexture RulesFirstPage;
    public GUITexture RecordsPage;

    protected RecordsPage RecordsPageComponent;

    protected BatterBase _batter; // Player playing this parlour game
    /// <summary>
    /// Copied out at awake, because CameraPositionParent is destroyed afterwards.
    /// </summary>
    private TransformObj[] _cameraPositions; // Cycle through these when changing camera
    protected int _currentCameraIndex; // Which camera position are we currently at
    protected ParlorGameState _gameState;
    /// <summary>
    /// Saved by OnPause and restored by OnResume.
    /// </summary>
    private ParlorGameState _lastGameState;
    protected GameRecords _gameRecords;
    public Material[] RoundSupers;
    public int NumCameras;

    #endregion

    #region Accessors

    public ParlorGameState GameState
    {
        get { return _gameState; }
    }

    public ParlorGameState LastGameState
    {
        get { return _lastGameState; }
    }
    #endregion

    #region Methods

    public TransformObj GetCurrentGameplayCameraTransform()
    {
        return _cameraPositions[_currentCameraIndex];
    }

    protected override void OnAwake()
    {
        // Without camera positions, awake stops here: the GUI hiding and OnAwakeComplete are
        // skipped and _cameraPositions stays null.
        if (CameraPositionParent == null || CameraPositionParent.transform.childCount <= 0)
        {
            Debug.LogError("No Camera Position Parent On : " + gameObject.name);
            return;
        }

        // Get the positions where the camera can be
        List<Transform> list = new List<Transform>();
        list.AddRange(CameraPositionParent.transform.GetAllChildren());

        // Sort so the positions progress in the expected way
        list.Sort((a, b) => a.name.CompareTo(b.name));

        // Convert to the transform object, cache this information for later, gets destroyed after awake
        _cameraPositions = new TransformObj[list.Count];
        // Order follows string comparison of names, so children named Cam1, Cam2 and Cam10 would
        // be ordered Cam1, Cam10, Cam2.
        NumCameras = list.Count;
        int i = 0;
        foreach (var tran in list)
        {
            _cameraPositions[i] = new TransformObj(tran);
            ++i;
        }
        Destroy(CameraPositionParent);

        // Set camera position
        SetCamera(_currentCameraIndex);

        // Disable the children of the rules object
        if (RulesFirstPage != null)
        {
            // Passing true includes inactive children, so GUITextures under inactive objects are
            // hidden as well.
            GUITexture[] rulesChildren = RulesFirstPage.transform.GetComponentsInChildren<GUITexture>(true);
            foreach (GUITexture child in rulesChildren)
            {
                child.enabled = false;
            }
        }

        // Disable the children of the scores objects
        if (RecordsPage != null)
        {
            GUITexture[] recordsChildren = RecordsPage.transform.GetComponentsInChildren<GUITexture>(true);
            foreach (GUITexture child in recordsChildren)
            {
                child.enabled = false;
            }

            GUIText[] textChildren = RecordsPage.GetComponentsInChildren<GUIText>();
            foreach (GUIText child in textChildren)
            {
                child.enabled = false;
            }

            // If this component is missing, awake returns before hiding the logo and before
            // calling OnAwakeComplete.
            RecordsPageComponent = RecordsPage.GetComponent<RecordsPage>();
            if (RecordsPageComponent == null)
            {
                Debug.LogError("Records Page Component is null");
                return;
            }

        }

        if (GameLogo != null)
        {
            GameLogo.enabled = false;
        }

        OnAwakeComplete();
    }

    public override void OnPause()
    {
        _lastGameState = _gameState;
        _gameState = ParlorGameState.Paused;
    }

    public override void OnResume()
    {
        _gameState = _lastGameState;
    }

    /// <summary>
    /// Requires both _gameRecords and RecordsPageComponent to be set. Unlike
    /// GameRecords.AverageScore, this uses float division with the "F" format, so 25 over 4 shows
    /// 6.25 instead of 6.
    /// </summary>
    public void UpdateRecordsPage()
    {
        // Update the scores
        RecordsPageComponent.TotalScore.text = _gameRecords.TotalScore.ToString();
        RecordsPageComponent.HighScore.text = _gameRecords.HighScore.ToString();
        RecordsPageComponent.LastScore.text = _gameRecords.LastScore.ToString();
        RecordsPageComponent.GamesPlayed.text = _gameRecords.GamesPlayed.ToString();
        float averageScore = 0;
        if (_gameRecords.GamesPlayed > 0)
        {
            averageScore = (float)_gameRecords.TotalScore / (float)_gameRecords.GamesPlayed;
        }
        RecordsPageComponent.AverageScore.text = averageScore.ToString("F");
        RecordsPageComponent.HotStreak.text = _gameRecords.HotStreak.ToString();
    }

    protected virtual void OnAwakeComplete() { }

    /// <summary>
    /// Wraps to 0 after the last pose, so with three poses the index runs 0, 1, 2, 0. Does nothing
    /// if no poses were collected.
    /// </summary>
    public void SelectNextCamera()
    {
        if (_cameraPositions == null || _cameraPositions.Length == 0)
        {
            return;
        }

        _currentCameraIndex++;
        if (_currentCameraIndex == _cameraPositions.Length)
        {
            _currentCameraIndex = 0;
        }
        SetCamera(_currentCameraIndex);
    }

    /// <summary>
    /// The index must be inside the pose array. DontRequireReceiver keeps the message silent when
    /// nothing on the camera handles it.
    /// </summary>
    protected void SetCamera(int index)
    {
        _currentCameraIndex = index;
        Camera.main.transform.position = _cameraPositions[index].Position;
        Camera.main.transform.rotation = _cameraPositions[index].Rotation;
        Camera.main.SendMessage("MSG_OnCameraPositionSet", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// The booth starts paused, with each child's OnPause run.
    /// </summary>
    public override void OnStart()
    {
        base.OnStart();
        PauseGame(true);
    }

    /// <summary>
    /// Sets each child's Paused flag before calling its OnPause or OnResume, then sets this
    /// object's own flag.
    /// </summary>
    protected void PauseGame(bool pause)
    {
        GameBehaviour[] children = gameObject.GetComponentsInChildren<GameBehaviour>(true);
        foreach (GameBehaviour child in children)
        {
            child.Paused = pause;
            if (pause) child.OnPause();
            else child.OnResume();
        }
        Paused = pause;
    }

    /// <summary>
    /// Children receive OnParlourGameReset before their coroutines are stopped, so any coroutine a
    /// child starts inside its reset handler is stopped too.
    /// </summary>
    protected void ResetParlourGame()
    {
        GameBehaviour[] children = gameObject.GetComponentsInChildren<GameBehaviour>(true);
        foreach (GameBehaviour child in children)
        {
            child.OnParlourGameReset();
            child.StopAllCoroutines();
        }
    }

    /// <summary>
    /// Clears only this object's Paused flag; each child gets OnParlourGameActivated, but its own
    /// Paused flag is left as it was.
    /// </summary>
    public void ActivateGame()
    {
        Paused = false;
        GameBehaviour[] children = gameObject.GetComponentsInChildren<GameBehaviour>(true);
        foreach (GameBehaviour child in children)
        {
            child.OnParlourGameActivated();
        }
        PlaySound(MenuSoundParent.Instance.InsertCoin);
    }

    /// <summary>
    /// Stops each child's coroutines before its OnParlourGameDeactivated handler runs, then stops
    /// this object's own coroutines.
    /// </summary>
    public void DeactivateGame()
    {
        Paused = true;
        GameBehaviour[] children = gameObject.GetComponentsInChildren<GameBehaviour>(true);
        foreach (GameBehaviour child in children)
        {
            child.StopAllCoroutines();
            child.OnParlourGameDeactivated();
        }
        StopAllCoroutines();
    }

    public void ResetGame()
    {
        ResetParlourGame();
    }

    public void ResumeGame()
    {
        PauseGame(false);
    }

    public void PauseGame()
    {
        PauseGame(true);
    }

    public BatterBase GetBatter()
    {
        return _batter;
    }

    public void SetBatter(BatterBase batter)
    {
        _batter = batter;
    }

    /// <summary>
    /// roundIndex must be inside RoundSupers. Plays the banner sound at high priority and hands the
    /// material to the parlour menu to display.
    /// </summary>
    protected void DisplayRoundSuper(int roundIndex)
    {
        PlaySound(MenuSoundParent.Instance.RoundSuper, 1f, SoundPriority.High);
        GameSettings.ParlourMenu.DisplayRoundSuper(RoundSupers[roundIndex]);
    }

    #endregion
}
