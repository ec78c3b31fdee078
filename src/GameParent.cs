/*
 * On awake, loads the stored user settings first and then initializes the achievement system.
 */
using UnityEngine;

public class GameParent : GameBehaviour
{
    protected override void OnAwake()
    {
        UserSettings.Load();

        // Initialize the achievement system
        AchievementSystem.Initialize();
    }

}
