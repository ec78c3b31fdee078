/*
 * Shows or hides the six score text fields when MSG_OnDisplayScores or MSG_OnCloseScores arrives.
 * ParlourGame.UpdateRecordsPage fills their text.
 */
using UnityEngine;

public class RecordsPage : GameBehaviour
{
    #region Data Members

    public GUIText HighScore;
    public GUIText AverageScore;
    public GUIText GamesPlayed;
    public GUIText HotStreak;
    public GUIText LastScore;
    public GUIText TotalScore;

    #endregion
    #region Methods

    /// <summary>
    /// All six fields must be assigned.
    /// </summary>
    void MSG_OnDisplayScores()
    {
        HighScore.enabled = true;
        AverageScore.enabled = true;
        GamesPlayed.enabled = true;
        HotStreak.enabled = true;
        LastScore.enabled = true;
        TotalScore.enabled = true;
    }

    void MSG_OnCloseScores()
    {
        HighScore.enabled = false;
        AverageScore.enabled = false;
        GamesPlayed.enabled = false;
        HotStreak.enabled = false;
        LastScore.enabled = false;
        TotalScore.enabled = false;
    }
    #endregion
}
