/*
 * Offers a single Restart button that toggles the parlour menu and then restarts the current game.
 */
using UnityEngine;

public class HighScoreTicketMenu : TicketMenuBase
{
	protected override void InitializeMenu()
	{
		AddButton("Restart", OnPressRestart, false); 
	}

	private void OnPressRestart(bool altFunction)
	{
		GameSettings.ParlourMenu.ToggleMenu();
		GameSettings.ParlourMenu.RestartGame();
	}
}
