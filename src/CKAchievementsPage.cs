/*
 * Registers the nine cricket achievements with the base page when it initializes, adding them in
 * the order listed.
 */
using UnityEngine;

public class CKAchievementsPage : AchievementsPage {
	protected override void InitializePage() {
		AddAchievement(Achievement.CK_HitASix);
		AddAchievement(Achievement.CK_SingleBatterScore);
		AddAchievement(Achievement.CK_TwoTargetsOffOneBall);
		AddAchievement(Achievement.CK_ClearAllTargets);
		AddAchievement(Achievement.CK_TotalScore);
		AddAchievement(Achievement.CK_Round1);
		AddAchievement(Achievement.CK_Round2);
		AddAchievement(Achievement.CK_Round3);
		AddAchievement(Achievement.CK_Round4);
	}
}
