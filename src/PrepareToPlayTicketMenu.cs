/*
 * Ticket menu shown before play, with help, return, high-score, volume and about buttons; the
 * music and sound-effect masks show the current volumes whenever values update.
 */
using UnityEngine;

public class PrepareToPlayTicketMenu : TicketMenuBase
{
	Transform _soundFXButtonMask;
	Transform _musicButtonMask;

	protected override void InitializeMenu()
	{
		AddButton("Help", OnPressHelp);
		
		AddButton("Return", OnPressExitToParlour);

		AddButton("HighScores", OnPressHighScores);

		var musicButton = AddButton("Music", OnPressMusic, true);

		var sfxButton = AddButton("SoundFX", OnPressSoundFX, true);

		AddButton("About", OnPressAbout);

		_soundFXButtonMask = GetMaskFromTicket(sfxButton);
		_musicButtonMask = GetMaskFromTicket(musicButton);
	}

	void OnPressAbout(bool altFunction)
	{
		// Shows the credits texture and opens the about page with this menu recorded as its
		// ParentMenu.
		DisplayGUITexture(GUIScreenParent.GetInstance().CreditsScreen);
		GameSettings.ParlourMenu.AboutPageMenu.OpenMenu();
		GameSettings.ParlourMenu.AboutPageMenu.ParentMenu = this;
	}

	protected override void UpdateMenuValues()
	{
		SetValueOnTicketMask(_soundFXButtonMask, UserSettings.VolumeSFX);
		SetValueOnTicketMask(_musicButtonMask, UserSettings.VolumeMusic);
	}

	void OnPressExitToParlour(bool altFunction)
	{
		// ToggleMenu runs while the state still allows it, and the prepare-to-play menu closes
		// instantly so it does not fade over the camera move back.
		GameSettings.ParlourMenu.ToggleMenu();
		GameSettings.ParlourMenu.PrepareToPlaymenu.CloseMenu(MenuTransitionMode.Instant);
		GameSettings.ParlourMenu.ExitCurrentGame(true);
	}
}
