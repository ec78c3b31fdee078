/*
 * Holds one game's score statistics in memory and stores them as integers in SaveData. Each value
 * is kept under the constructor's key plus a fixed suffix, so several games can keep separate
 * records. Save and Load handle the five standard stats first and then call virtual hooks that
 * subclasses can override to store extra values. Reset zeros the stats and deletes their stored
 * keys.
 */
using UnityEngine;

public class GameRecords
{
    #region Data Members

    string _key;

    #endregion
    #region Methods

    public GameRecords(string key)
    {
        _key = key;
    }

    public int HighScore { get; set; }
    public int TotalScore { get; set; }
    public int LastScore { get; set; }
    public int GamesPlayed { get; set; }
    public int HotStreak { get; set; }
    /// <summary>
    /// Integer division truncates, so a TotalScore of 25 over 4 GamesPlayed gives 6, not 6.25. Zero
    /// games returns 0 instead of dividing by zero.
    /// </summary>
    public int AverageScore
    {
        get
        {
            if (GamesPlayed == 0)
            {
                return 0;
            }
            return TotalScore / GamesPlayed;
        }
    }

    public void Save()
    {
        SaveStandardData();
        SaveCustomData();
    }

    public void Load()
    {
        LoadStandardData();
        LoadCustomData();
    }

    protected virtual void SaveCustomData()
    {}

    protected virtual void LoadCustomData()
    {}

    void SaveStandardData()
    {
        SaveData.SetInt(_key + "_highScore", HighScore);
        SaveData.SetInt(_key + "_totalScore", TotalScore);
        SaveData.SetInt(_key + "_lastScore", LastScore);
        SaveData.SetInt(_key + "_gamesPlayed", GamesPlayed);
        SaveData.SetInt(_key + "_hotStreak", HotStreak);
    }

    /// <summary>
    /// Any missing key falls back to 0, so a key that was never saved loads as all-zero records.
    /// </summary>
    void LoadStandardData()
    {
        HighScore = SaveData.GetInt(_key + "_highScore", 0);
        TotalScore = SaveData.GetInt(_key + "_totalScore", 0);
        LastScore = SaveData.GetInt(_key + "_lastScore", 0);
        GamesPlayed = SaveData.GetInt(_key + "_gamesPlayed", 0); 
        HotStreak = SaveData.GetInt(_key + "_hotStreak", 0);
    }

    public void Reset()
    {
        ResetStandardData();
    }

    /// <summary>
    /// Clears the stats in memory as well as the saved keys, so a later Save writes zeros.
    /// </summary>
    void ResetStandardData()
    {
        HighScore = 0;
        TotalScore = 0;
        LastScore = 0;
        GamesPlayed = 0;
        HotStreak = 0;
        SaveData.DeleteKey(_key + "_highScore");
        SaveData.DeleteKey(_key + "_totalScore");
        SaveData.DeleteKey(_key + "_lastScore");
        SaveData.DeleteKey(_key + "_gamesPlayed");
        SaveData.DeleteKey(_key + "_hotStreak");
    }

    #endregion
}
