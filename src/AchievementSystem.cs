/*
 * Keeps a locked or unlocked flag for every Achievement enum value in PlayerPrefs, keyed by the
 * member's name. Initialize must run before anything else. On the first run, when the marker key
 * is absent, it locks every achievement and writes the marker; on later runs it only sets the
 * in-memory flag. UnlockAchievement refuses to work before initialization and skips achievements
 * that are already unlocked.
 */
using System;
using UnityEngine;

public class AchievementSystem
{
    private enum AchievementLockState
    {
        Locked,
        Unlocked
    }

    private static bool _initialized = false;

    public static bool Initialized()
    {
        return _initialized;
    }

    public static void Initialize()
    {
        if(PlayerPrefs.HasKey("Achievements_Initialized"))
        {
            _initialized = true;
            return;
        }

        ResetAchievements();    // first time initialization

        PlayerPrefs.SetInt("Achievements_Initialized", 1);
        _initialized = true;
    }

    public static void UnlockAchievement(Achievement achievement)
    {
        if(!Initialized())
        {
            Debug.LogError("Achievements Not Initialized");
            return;
        }

        if(IsUnlocked(achievement))
            return;

        // The notice appears only on a first unlock, because the check above returns early for
        // achievements that are already unlocked.
        if(GameSettings.ParlourMenu != null)
            GameSettings.ParlourMenu.DisplayAchievementSuper();

        SetAchievementState(achievement, AchievementLockState.Unlocked);
    }

    private static void SetAchievementState(Achievement achievement,
                                            AchievementLockState achievementLockState)
    {
        PlayerPrefs.SetInt(GetAchievementString(achievement),
                           (int) achievementLockState);
    }

    public static string GetAchievementString(Achievement achievement)
    {
        return Enum.GetName(typeof(Achievement), achievement);
    }

    private static bool IsUnlocked(string achievementString)
    {
        // A key that was never written reads as 0, which is Locked, so an unknown name counts as
        // locked.
        return PlayerPrefs.GetInt(achievementString) == (int) AchievementLockState.Unlocked;
    }

    public static bool IsUnlocked(Achievement achievement)
    {
        return IsUnlocked( GetAchievementString(achievement) );
    }

    public static bool IsLocked(Achievement achievement)
    {
        return !IsUnlocked(achievement);
    }

    public static void ResetAchievements()
    {
        Array achievements = Enum.GetValues(typeof(Achievement));
        foreach(Achievement achievement in achievements)
        {
            SetAchievementState(achievement, AchievementLockState.Locked);
        }
    }
}
