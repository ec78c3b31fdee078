/*
 * Manages one toggle button that opens or closes the parlour menu, and swaps its texture between
 * cog, pause and back images. Each Set call also makes the button visible again after Hide. On
 * Android, the Menu key toggles the menu at any time. Escape toggles it only in game while the
 * game is not paused.
 */
using UnityEngine;

public class AlwaysThereMenu : MenuSystem
{
	public Texture Cog;
	public Texture Pause;
	public Texture Back;
	
	private GUITexture _toggleMenuTexture;

	protected override void InitializeMenu()
	{
		_toggleMenuTexture = AddButton("DisplayMenu", DisplayMenu);
	}

	private void DisplayMenu()
	{
		GameSettings.ParlourMenu.ToggleMenu();
	}

	public void SetCogTexture()
  {
		_toggleMenuTexture.enabled = true;
    _toggleMenuTexture.texture = Cog;
  }

	public void SetPauseTexture()
  {
		_toggleMenuTexture.enabled = true;
    ReplaceTexture(_toggleMenuTexture, Pause);
  }

	public void SetBackTexture()
	{
		_toggleMenuTexture.enabled = true;
		ReplaceTexture(_toggleMenuTexture, Back);
	}

	public void Hide()
	{
		_toggleMenuTexture.enabled = false;
	}

	protected override void HandleAndroidInput()
	{
		if (ParlourMenuManager.InGame && !GameSettings.CurrentGame.Paused)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				DisplayMenu();	
			}
		}

		if (Input.GetKeyDown(KeyCode.Menu))
		{
			DisplayMenu();
		}
	}
}
