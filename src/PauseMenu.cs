/*
 * Builds the in-game pause ticket menu with restart, return, help, high-score and volume buttons,
 * and shows the current music and sound-effect volumes on their button masks. Restart and Return
 * first close the menus through ToggleMenu, while the state is still InGame, then ask the parlour
 * manager to restart or to exit with a reset.
 */
using UnityEngine;

public class PauseMenu : TicketMenuBase
{
	Transform _musicButtonMask;
	Transform _soundFXButtonMask;

	protected override void InitializeMenu()
	{
		AddButton("Restart", OnPressRestart);
		
		AddButton("Return", OnPressExitToParlour);

		AddButton("Help", OnPressHelp);

		AddButton("HighScores", OnPressHighScores);

		var musicButton = AddButton("Music", OnPressMusic, true);

		var sfxButton = AddButton("SoundFX", OnPressSoundFX, true);
		_soundFXButtonMask = GetMaskFromTicket(sfxButton);
		_musicButtonMask = GetMaskFromTicket(musicButton);
	}

	protected override void UpdateMenuValues()
	{
		SetValueOnTicketMask(_soundFXButtonMask, UserSettings.VolumeSFX);
		SetValueOnTicketMask(_musicButtonMask, UserSettings.VolumeMusic);
	}

	void OnPressExitToParlour(bool altFunction)
	{
		GameSettings.ParlourMenu.ToggleMenu();
		GameSettings.ParlourMenu.ExitCurrentGame(true);
	}

	void OnPressRestart(bool altFunction)
	{
		GameSettings.ParlourMenu.ToggleMenu();
		GameSettings.ParlourMenu.RestartGame();
	}
}
