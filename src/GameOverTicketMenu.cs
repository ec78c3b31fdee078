/*
 * Builds the game-over ticket menu's buttons and keeps the masks of the Music and SoundFX buttons.
 * Those masks are refreshed from the current user volume settings.
 */
using UnityEngine;

public class GameOverTicketMenu : TicketMenuBase
{
	private Transform _soundFXButtonMask;
	private Transform _musicButtonMask;

	protected override void InitializeMenu()
	{
		AddButton("HighScores", OnPressHighScores, false);
		AddButton("Return", OnPressExitToParlour, false);
		AddButton("Help", OnPressHelp, false);

		GameObject musicButton = AddButton("Music", OnPressMusic, true);
		GameObject soundFXButton = AddButton("SoundFX", OnPressSoundFX, true);

		_soundFXButtonMask = GetMaskFromTicket(soundFXButton);
		_musicButtonMask = GetMaskFromTicket(musicButton);
	}

	protected override void UpdateMenuValues()
	{
		SetValueOnTicketMask(_soundFXButtonMask, UserSettings.VolumeSFX);
		SetValueOnTicketMask(_musicButtonMask, UserSettings.VolumeMusic);
	}

	private void OnPressExitToParlour(bool altFunction)
	{
		// The parlour menu is toggled before the current game is exited, so this menu is closed
		// first.
		GameSettings.ParlourMenu.ToggleMenu();
		GameSettings.ParlourMenu.ExitCurrentGame(true);
	}
}
