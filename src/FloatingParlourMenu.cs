/*
 * Provides a floating menu with a play button and left and right arrows that forward to the
 * parlour menu's game selection and swipe movement. The arrows can be shown or hidden separately.
 * SetLogo swaps in a new logo texture.
 */
using UnityEngine;

public class FloatingParlourMenu : MenuSystem
{
  private GUITexture _leftArrow;
  private GUITexture _rightArrow;

	public GUITexture GameLogo;

  protected override void InitializeMenu()
  {
    AddButton("PlayGame", EnterGame); 
	  _leftArrow = AddButton("LeftArrow", OnPressButtonMoveLeft);
	  _rightArrow = AddButton("RightArrow", OnPressButtonMoveRight);
  }

  public void DisplayLeftArrow(bool display)
  {
    _leftArrow.enabled = display;
  }

  public void DisplayRightArrow(bool display)
  {
    _rightArrow.enabled = display;
  }

  private void OnPressButtonMoveRight()
  {
    GameSettings.ParlourMenu.DoSwipeMoveToRight();
  }

  private void OnPressButtonMoveLeft()
  {
    GameSettings.ParlourMenu.DoSwipeMoveToLeft();
  }

  private void EnterGame()
  {
    GameSettings.ParlourMenu.EnterSelectedGame();
  }

	public void SetLogo(GUITexture texture)
	{
		ReplaceGUITexture(GameLogo, texture);
		// The new texture becomes GameLogo, so the next SetLogo call replaces it rather than the
		// original logo.
		GameLogo = texture;
	}
}
