/*
 * Offers exit to the parlour, which resets the game, or resume, which reopens the prepare-to-play
 * menu; both close this menu by sliding up.
 */
using UnityEngine;

public class PrepareToPlayOptionsMenu : MenuSystem
{
	protected override void InitializeMenu()
	{
		AddButton("ExitToParlour", ExitToParlour);
		AddButton("Resume", Resume);
	}

	void ExitToParlour()
	{
		GameSettings.ParlourMenu.ExitCurrentGame(true);
		CloseMenu(MenuTransitionMode.SlideUp);
	}

	void Resume()
	{
		GameSettings.ParlourMenu.PrepareToPlaymenu.OpenMenu();
		CloseMenu(MenuTransitionMode.SlideUp);
	}
}
