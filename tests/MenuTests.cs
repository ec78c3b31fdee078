/*
 * Drives the running game through a scripted player and checks booth select, the ticket strip and
 * the pages it opens, entering and pausing a booth, sound channels and timers. Each test calls
 * Game.Start first. It then taps named objects or screen points, drags, presses keys and waits in
 * game seconds, and reads state from Player.Look text, found objects and static settings.
 * OpenTickets and NextTicket are the shared steps most menu tests begin with: open the strip, then
 * move along it a set number of tickets. The volume test passes a temporary prefs file to
 * Game.Start twice to check that settings survive a restart.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Booth select, the menus over it and the rules they rest on.</summary>
public class MenuTests
{
	/// <summary>
	/// Booth select is read from the main camera's x: the tests expect 0 at the first booth and 200
	/// at the next one to the right.
	/// </summary>
	static float CameraX { get { return Camera.main.transform.position.x; } }

	static void OpenTickets()
	{
		// The one-second wait lets the strip finish opening before the next input arrives.
		Game.Tap("DisplayMenu");
		Player.Wait(1);
	}

	/// <summary>A quick swipe right to left on the lower strip: one ticket on.</summary>
	static void NextTicket()
	{
		// The fingers move 200 pixels in 0.1 s, fast enough to count as a swipe rather than the
		// one-second drags the snap test uses.
		Player.Drag(600, Game.LowerStrip, 400, Game.LowerStrip, 0.1f);
		Player.Wait(1);
	}

	[Fact]
	public void SwipesAndArrowsGlideBetweenBoothsWithTheLogoAndArrowsFollowingAndBackQuits()
	{
		Game.Start();
		// A 50-pixel drag is too small to change booth, so the camera stays on the first one,
		// where the left arrow is hidden.
		Player.Drag(600, 400, 550, 400, 0.1f);
		Player.Wait(1);
		Assert.Equal(0, CameraX, 1);
		Assert.False(Game.Find<GUITexture>("LeftArrow").enabled);
		// A 600-pixel swipe moves only one booth on: the camera lands at 200, only the cricket
		// logo shows, and the right arrow is hidden at this end.
		Player.Drag(800, 400, 200, 400, 0.1f);
		Player.Wait(1);
		Assert.Equal(200, CameraX, 1);
		Assert.Contains("gui CricketLogo", Player.Look());
		Assert.DoesNotContain("BaseballLogo", Player.Look());
		Assert.False(Game.Find<GUITexture>("RightArrow").enabled);
		Game.Tap("LeftArrow");
		Player.Wait(1);
		Assert.Equal(0, CameraX, 1);
		Assert.True(Game.Find<GUITexture>("RightArrow").enabled);
		// At booth select the back key asks the host to quit.
		Player.Key("Escape");
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void ButtonPressesWithinTheCooldownAreIgnored()
	{
		Game.Start();
		OpenTickets();
		// Four tickets on is the sound effects volume ticket, the same one the volume test uses.
		for (int i = 0; i < 4; i++) NextTicket();
		// Two taps come with no wait between them and only the first counts, so the volume ends at
		// 2, the value a single tap gives in the volume test.
		Player.Tap(512, Game.LowerStrip);
		Player.Tap(512, Game.LowerStrip);
		Player.Wait(1);
		Assert.Equal(2, UserSettings.VolumeSFX);
	}

	[Fact]
	public void TicketStripSnapsAfterADragAndAfterAFastSwipe()
	{
		Game.Start();
		OpenTickets();
		// While the strip is open the menu takes focus from the scene, and closing it at the end
		// must hand focus back.
		Assert.True(Game.Menus.MenuStealsFocus);
		// A slow 100-pixel drag does not leave the current ticket, so the strip snaps back with
		// Help centred at x 0.
		Player.Drag(512, Game.LowerStrip, 412, Game.LowerStrip, 1);
		Player.Wait(1);
		Assert.Equal(0, Game.Find<Transform>("Help").position.x, 1);
		// A 400-pixel drag carries the strip on to Return, which then snaps to the centre.
		Player.Drag(512, Game.LowerStrip, 112, Game.LowerStrip, 1);
		Player.Wait(1);
		Assert.Equal(0, Game.Find<Transform>("Return").position.x, 1);
		NextTicket();
		Assert.Equal(0, Game.Find<Transform>("HighScores").position.x, 1);
		// The upper strip ticket closes the whole strip and hides its tickets.
		Game.TapTicket(Game.UpperStrip);
		Assert.False(Game.Find<Transform>("Help").gameObject.activeInHierarchy);
		Assert.False(Game.Menus.MenuStealsFocus);
	}

	[Fact]
	public void RulesPagesPageBothWaysAndClosePastEitherEnd()
	{
		Game.Start();
		OpenTickets();
		// The ticket centred on opening leads to the baseball rules, starting on page 1.
		Game.TapTicket(Game.LowerStrip);
		var rules = Game.Find<GUITexture>("BaseballRules");
		Assert.Equal("BaseballRules1", rules.texture.name);
		// Pages move three ways: the NextArrow button, a tap at y 200 to go forward and a tap at y
		// 600 to go back, each tap given 0.3 s.
		Game.Tap("NextArrow");
		Assert.Equal("BaseballRules2", rules.texture.name);
		Player.Tap(500, 200);
		Player.Wait(0.3f);
		Assert.Equal("BaseballRules3", rules.texture.name);
		Player.Tap(500, 600);
		Player.Wait(0.3f);
		Assert.Equal("BaseballRules2", rules.texture.name);
		// From page 2, two forward steps go past page 3 and close the rules instead of wrapping;
		// reopening starts on page 1 again.
		Game.Tap("NextArrow");
		Game.Tap("NextArrow");
		Assert.False(rules.enabled);
		Assert.False(Game.Menus.PrevNextMenu.IsOpen);
		Game.TapTicket(Game.LowerStrip);
		Assert.Equal("BaseballRules1", rules.texture.name);
		Player.Key("Escape");
		Player.Wait(0.3f);
		Assert.False(rules.enabled);
	}

	[Fact]
	public void AboutPageScrollsItsCreditsAndOpensItsLinks()
	{
		Game.Start();
		OpenTickets();
		// Five tickets on is the about page.
		for (int i = 0; i < 5; i++) NextTicket();
		Game.TapTicket(Game.LowerStrip);
		Assert.Contains("text CreditsScreen \"THE PARLOUR", Player.Look());
		// After 20 s the credits have scrolled on: the heading is gone, but the credits text still
		// begins with a word character.
		Player.Wait(20);
		Assert.DoesNotContain("THE PARLOUR", Player.Look());
		Assert.Matches("text CreditsScreen \"\\w", Player.Look());
		Game.Tap("FacebookLink");
		Game.Tap("TwitterLink");
		Game.Tap("RenvoBexLink");
		// Each link tap should log one OpenURL call; splitting the log on that marker gives one
		// more piece than there are matches, hence the minus one.
		Assert.Equal(3, Game.Log.ToString().Split("OpenURL: http").Length - 1);
		Game.Tap("BackArrow");
		Player.Wait(0.5f);
		Assert.DoesNotContain("CreditsScreen", Player.Look());
		Assert.False(Game.Menus.AboutPageMenu.IsOpen);
	}

	[Fact]
	public void VolumeTicketsStepWithinZeroToTenShowTheMaskAndAreSavedForTheNextStart()
	{
		// Settings are saved to this temporary file so the second Game.Start can read them back.
		string prefs = Path.GetTempFileName();
		Game.Start(prefs);
		OpenTickets();
		for (int i = 0; i < 4; i++) NextTicket();
		Game.TapTicket(Game.LowerStrip);
		// One tap on the effects ticket gives 2 and plays a test sound at the new level.
		Assert.Equal(2, UserSettings.VolumeSFX);
		Assert.Contains("sound TestSound", Player.Look());
		// Nine more taps with the flag set must leave the volume at 10, the top of the range.
		Game.TapTicket(Game.LowerStrip, true);
		for (int i = 0; i < 8; i++) Game.TapTicket(Game.LowerStrip, true);
		Assert.Equal(10, UserSettings.VolumeSFX);
		Assert.Equal(0.675f, UnityHelper.FindTransform(Game.Find<Transform>("SoundFX"), "MaskObject").localScale.x, 3);
		// The strip is closed before the restart, and both volumes are then read back from the
		// saved file.
		Game.TapTicket(Game.UpperStrip);
		Game.Start(prefs);
		Assert.Equal(10, UserSettings.VolumeSFX);
		Assert.Equal(3, UserSettings.VolumeMusic);
		// Twelve steps down from 10 is more than the range holds, so the value stops at 0.
		for (int i = 0; i < 12; i++) UserSettings.SoundFXVolumeDown();
		Assert.Equal(0, UserSettings.VolumeSFX);
		File.Delete(prefs);
	}

	[Fact]
	public void FiveChannelsAreSharedByPriorityAndTheMusicFades()
	{
		Game.Start();
		var sounds = GameSettings.SoundManager;
		// Five high priority clips fill every channel, so a low priority clip finds none free and
		// is not played.
		for (int i = 0; i < 5; i++) sounds.PlaySound(new AudioClip("High" + i, 5), 1, SoundPriority.High);
		sounds.PlaySound(new AudioClip("Low", 5), 1, SoundPriority.Low);
		Assert.DoesNotContain("sound Low", Player.Look());
		// Stopping the clip on the SoundManager source frees one channel, and the same low clip
		// then plays.
		sounds.StopSound(Game.Find<AudioSource>("SoundManager").clip);
		sounds.PlaySound(new AudioClip("Low", 5), 1, SoundPriority.Low);
		Assert.Contains("sound Low", Player.Look());
		// The old track stays audible at first: 0.1 s into the fade the previous music is still
		// heard, and by 0.6 s the ambient track is.
		sounds.FadeInMusic(MenuSoundParent.Instance.Ambient);
		Player.Wait(0.1f);
		Assert.Contains("sound MusicAmbient", Player.Look());
		Player.Wait(0.5f);
		Assert.Contains("sound Ambient", Player.Look());
		// A second fade while the first is still raising the volume takes over from it.
		sounds.FadeInMusic(MenuSoundParent.Instance.MusicAmbient);
		Player.Wait(0.3f);
		// Switching back 0.3 s into that fade must still end on Ambient a second later.
		sounds.FadeInMusic(MenuSoundParent.Instance.Ambient);
		Player.Wait(1);
		Assert.Contains("sound Ambient", Player.Look());
	}

	/// <summary>
	/// The baseball booth is the one Game.Enter opens in these tests.
	/// </summary>
	static ParlourGame Baseball { get { return Game.Find<ParlourGame>("BaseballBooth"); } }

	/// <summary>
	/// This is the x of the booth's current gameplay camera spot, which the main camera should
	/// match while inside the booth.
	/// </summary>
	static float SpotX { get { return Baseball.GetCurrentGameplayCameraTransform().Position.x; } }

	[Fact]
	public void EnteringABoothGlidesInShowsItsHintsAndInsertCoinStartsItWhileReturnGlidesOut()
	{
		Game.Start();
		float selectZ = Camera.main.transform.position.z;
		// Entering moves the main camera onto the booth's spot in x and z, hides the other booth,
		// shows the baseball hints and leaves the game idle until a coin goes in.
		Game.Enter();
		Assert.Equal(SpotX, CameraX, 1);
		Assert.Equal(Baseball.GetCurrentGameplayCameraTransform().Position.z, Camera.main.transform.position.z, 1);
		Assert.False(Game.Find<ParlourGame>("CricketBooth").gameObject.activeInHierarchy);
		Assert.Equal("BaseballHints", Game.Find<GUITexture>("Hints").texture.name);
		Assert.Equal(ParlorGameState.Idle, Baseball.GameState);
		// Return glides back out within 2.5 s, with the other booth active again and the floating
		// parlour menu open.
		Game.Tap("ReturnToParlour");
		Player.Wait(2.5f);
		Assert.Equal(0, CameraX, 1);
		Assert.True(Game.Find<ParlourGame>("CricketBooth").gameObject.activeInHierarchy);
		Assert.True(Game.Menus.FloatingParlourMenu.IsOpen);
		Game.Enter();
		// The back key also leaves the booth, bringing the camera back to its booth select z and
		// the slider knob back into view.
		Player.Key("Escape");
		Player.Wait(2.5f);
		Assert.Equal(selectZ, Camera.main.transform.position.z, 1);
		Assert.True(Game.Find<Transform>("SliderKnob").gameObject.activeInHierarchy);
		Game.Enter();
		// Inserting a coin plays its sound, turns the cog into a pause button and activates the
		// game, which is playing 3 s later with the ambient track on.
		Game.Tap("InsertCoin");
		Assert.Contains("sound InsertCoin", Player.Look());
		Assert.Equal("Pause", Game.Find<GUITexture>("DisplayMenu").texture.name);
		Assert.Equal(ParlorGameState.Activating, Baseball.GameState);
		Player.Wait(3);
		Assert.Equal(ParlorGameState.Playing, Baseball.GameState);
		Assert.Contains("sound Ambient", Player.Look());
	}

	[Fact]
	public void CogAtAnIdleBoothSwapsThePlayMenuForTheOptionTicketsAndContinueSwapsBack()
	{
		Game.Start();
		Game.Enter();
		// At an idle booth the cog opens the option tickets and a resume button in place of the
		// play menu, and the upper ticket swaps them back.
		Game.Tap("DisplayMenu");
		Player.Wait(1);
		Assert.False(Game.Menus.PrepareToPlaymenu.IsOpen);
		Assert.True(Game.Menus.PrepareToPlayTicketMenuParent.IsOpen);
		Assert.True(Game.Menus.ResumeButtonMenu.IsOpen);
		Game.TapTicket(Game.UpperStrip);
		Assert.True(Game.Menus.PrepareToPlaymenu.IsOpen);
		Assert.False(Game.Menus.PrepareToPlayTicketMenuParent.IsOpen);
	}

	[Fact]
	public void CogInPlayPausesTheBoothWithTheHintsAndChangeCameraCyclesWhileContinueResumes()
	{
		Game.Start();
		Game.Enter();
		Game.Tap("InsertCoin");
		Player.Wait(3);
		// The spawner is fetched here because pausing must stop it as well as the booth.
		var spawner = Baseball.GetComponentInChildren<PrefabSpawner>();
		Game.Tap("DisplayMenu");
		Player.Wait(1);
		Assert.True(Game.Menus.PauseMenuParent.IsOpen);
		Assert.True(Baseball.Paused && spawner.Paused);
		Assert.Equal(ParlorGameState.Paused, Baseball.GameState);
		Assert.True(Game.Find<GUITexture>("Hints").enabled);
		float spot0 = CameraX;
		// Each ChangeCamera tap moves to the booth's next spot; this tap and the loop's NumCameras
		// minus one make NumCameras taps, which bring the camera back to the first spot.
		Game.Tap("ChangeCamera");
		Assert.NotEqual(spot0, CameraX);
		Assert.Equal(SpotX, CameraX, 1);
		for (int i = 1; i < Baseball.NumCameras; i++) Game.Tap("ChangeCamera");
		Assert.Equal(spot0, CameraX, 1);
		// Continue resumes both the booth and the spawner and hides the hints shown while paused.
		Game.TapTicket(Game.UpperStrip);
		Assert.False(Baseball.Paused || spawner.Paused);
		Assert.Equal(ParlorGameState.Playing, Baseball.GameState);
		Assert.False(Game.Find<GUITexture>("Hints").enabled);
	}

	[Fact]
	public void TheBackKeyOnAPageOverThePauseStripClosesOnlyThePage()
	{
		Game.Start();
		Game.Enter();
		Game.Tap("InsertCoin");
		Player.Wait(3);
		OpenTickets();
		// This NextTicket and one more in each pass reach the rules page and then the records
		// page.
		NextTicket();
		foreach (MenuSystem page in new MenuSystem[] { Game.Menus.PrevNextMenu, Game.Menus.RecordsPageMenu })
		{
			NextTicket();
			Game.TapTicket(Game.LowerStrip);
			Assert.True(page.IsOpen);
			// The back key shuts only the page on top; the pause strip stays open and the booth
			// stays paused.
			Player.Key("Escape");
			Player.Wait(0.3f);
			Assert.False(page.IsOpen);
		}
		Assert.True(Game.Menus.PauseMenuParent.IsOpen);
		Assert.Equal(ParlorGameState.Paused, Baseball.GameState);
	}

	[Fact]
	public void HighScoresShowTheBoothsRecordsAndTheTrophyTogglesToItsAchievementTicks()
	{
		Game.Start();
		// One unlocked baseball achievement gives the trophy page a tick to show.
		AchievementSystem.UnlockAchievement(Achievement.BB_GrandSlam);
		OpenTickets();
		NextTicket();
		NextTicket();
		Game.TapTicket(Game.LowerStrip);
		string screen = Player.Look();
		// With no games played, both records read zero, and the average is shown to two places.
		Assert.Contains("text BaseballHighScore \"0\"", screen);
		Assert.Contains("text BaseballAverageScore \"0.00\"", screen);
		Game.Tap("ToggleTrophy");
		screen = Player.Look();
		Assert.Contains("texture BaseballAchievementsPage", screen);
		Assert.DoesNotContain("BaseballHighScore", screen);
		// The unlocked achievement shows as Tick_2, while Tick_0 stays hidden.
		Assert.Contains("gui Tick_2", screen);
		Assert.DoesNotContain("gui Tick_0", screen);
		Game.Tap("BackArrow");
		Player.Wait(1);
		Assert.DoesNotContain("Tick_", Player.Look());
		Assert.False(Game.Menus.RecordsPageMenu.IsOpen);
	}

	[Fact]
	public void TimersWaitOutAPauseOfTheirGameAndAResetKillsThem()
	{
		Game.Start();
		int calls = 0;
		// A repeating one-second timer is tied to the booth: after 1.5 s it has fired once and is
		// 0.5 s into its next interval.
		GLTimer.CreateTimer(Baseball.gameObject, () => calls++, 1, true, 1);
		Player.Wait(1.5f);
		// Three seconds of pause add no calls; on resume only the remaining 0.5 s is needed, so
		// 0.6 s brings the second call.
		Baseball.PauseGame();
		Player.Wait(3);
		Assert.Equal(1, calls);
		Baseball.ResumeGame();
		Player.Wait(0.6f);
		Assert.Equal(2, calls);
		// Resetting the game ends its timers, so no call comes in the next 3 s.
		Baseball.ResetGame();
		Player.Wait(3);
		Assert.Equal(2, calls);

		// A one-shot timer fires once, though a slow frame runs two fixed steps before it is gone.
		var once = GLTimer.CreateTimer(Baseball.gameObject, () => calls++, 0);
		once.OnFixedUpdate();
		once.OnFixedUpdate();
		Assert.Equal(3, calls);
	}
}
