/*
 * Initializes the achievement system once when this object starts.
 */
using UnityEngine;

public class AchievementTestScript : MonoBehaviour
{
    private void Start()
    {
        AchievementSystem.Initialize();
    }
}
