/*
 * Static values shared across scenes: the current game, the parlour menu, the sound manager, and
 * the loading-screen flag that InputManager and LoadScene read.
 */
using UnityEngine;

public class GameSettings
{
    public static ParlourGame CurrentGame;
    public static ParlourMenuManager ParlourMenu;
    private static SoundManager _soundManager;
    public static bool LoadingScreenIsActive;

    /// <summary>
    /// When no instance is set, logs a warning and creates a new GameObject with a SoundManager, so
    /// callers get an instance instead of null.
    /// </summary>
    public static SoundManager SoundManager
    {
        get
        {
            if (_soundManager == null)
            {
                Debug.LogWarning("SoundManager is null. Make sure game TitleScene is run first.");
                GameObject sm = new GameObject("SoundManager");
                _soundManager = sm.AddComponent<SoundManager>();                
            }
            return _soundManager;
        }
        set
        {
            _soundManager = value;
        }
    }

    public static bool Paused
    {
        get
        {
            return CurrentGame.Paused;
        }
    }

    public static Camera GetCamera()
    {
        return Camera.main;
    }
}
