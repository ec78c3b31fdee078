/*
 * Checks that achievements and per-game records written in one run are read back in the next, by
 * starting the game twice on the same temporary prefs file. The records test also checks the
 * derived average and that a reset writes zeros to the stored keys.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Achievements and records kept from run to run.</summary>
public class RecordsTests
{
	[Fact]
	public void AnAchievementUnlocksOnceWithTheSuperAndStaysUnlockedAtTheNextStart()
	{
		string prefs = Path.GetTempFileName();
		Game.Start(prefs);
		var super = Game.Menus.AchievementSuper.animation;
		AchievementSystem.UnlockAchievement(Achievement.CK_HitASix);
		Assert.True(super.isPlaying);
		Player.Wait(3);
		// A second unlock of the same achievement does not replay the super animation.
		AchievementSystem.UnlockAchievement(Achievement.CK_HitASix);
		Assert.False(super.isPlaying);
		Game.Start(prefs);
		Assert.True(AchievementSystem.IsUnlocked(Achievement.CK_HitASix));
		Assert.False(AchievementSystem.IsUnlocked(Achievement.CK_Round1));
		File.Delete(prefs);
	}

	[Fact]
	public void SavedRecordsAreLoadedAtTheNextStart()
	{
		string prefs = Path.GetTempFileName();
		Game.Start(prefs);
		new GameRecords("Baseball") { HighScore = 12, TotalScore = 20, GamesPlayed = 3, HotStreak = 4, LastScore = 5 }.Save();
		Game.Start(prefs);
		Game.Find<ParlourGame>("BaseballBooth").UpdateRecordsPage();
		Assert.Equal("12", Game.Find<GUIText>("BaseballHighScore").text);
		// The average is total score over games played: 20 / 3 = 6.67 to two places.
		Assert.Equal("6.67", Game.Find<GUIText>("BaseballAverageScore").text);
		Assert.Equal("4", Game.Find<GUIText>("BaseballHotStreak").text);

		var records = new GameRecords("Baseball");
		records.Load();
		records.Reset();
		records.Save();
		// Each key is the game name, an underscore and the field name.
		Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { "totalScore", "lastScore", "gamesPlayed", "hotStreak" }.Select(k => PlayerPrefs.GetInt("Baseball_" + k)));
		File.Delete(prefs);
	}
}
