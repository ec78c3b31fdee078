/*
 * Pre-game screen for the selected game, showing its hints texture, with an Insert Coin button
 * that starts play and a button, also bound to Escape, back to the parlour.
 */
using UnityEngine;

public class PrepareToPlayMenu : MenuSystem
{
	GUITexture _hints;

	protected override void InitializeMenu()
	{
		AddButton("InsertCoin", PlayGame);
		AddButton("ReturnToParlour", ReturnToParlour);
		_hints = transform.FindChild("Hints").GetComponent<GUITexture>();
	}

	void PlayGame()
	{
		// Switches to the gameplay ambient music, activates the game, sets the cog to its pause
		// icon and fades this menu out.
		GameSettings.SoundManager.FadeInMusic(MenuSoundParent.Instance.Ambient);
		GameSettings.ParlourMenu.CurrentGame.ActivateGame();
		GameSettings.ParlourMenu.OnActivateGame();
		CloseMenu(MenuTransitionMode.Fade);
	}

	void ReturnToParlour()
	{
		CloseMenu(MenuTransitionMode.Fade); 
		GameSettings.ParlourMenu.ExitCurrentGame(true);
	}

	protected override void HandleAndroidInput()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			ReturnToParlour();
		}
	}

	public void SetHints(Texture gameHints)
	{
		_hints.texture = gameHints;
	}
}
