/*
 * Holds the input flag and open state shared by menus. It also registers a menu with the parlour
 * menu's stack on open and removes it on close.
 */
using UnityEngine;

public class MenuBase : GameBehaviour
{
  protected const float MinTimeBetweenButtonPresses = 0.25f;
  protected bool _inputEnabled;
	public bool CanAlwaysHaveInput;
	public bool StealsFocus = true;
	public bool IsOpen;

  public bool InputEnabled
  {
    get { return _inputEnabled; }
    set { _inputEnabled = value; }
  }

  /// <summary>
  /// This is static, so the button debounce time is shared by every menu.
  /// </summary>
  protected static float LastMenuButtonPressTime;

  protected void OnOpenMenu()
  {
	  IsOpen = true;
		GameSettings.ParlourMenu.PushMenu(this);
  }

	protected void OnCloseMenu()
	{
		IsOpen = false;
		// Closing tolerates a missing parlour menu, but opening does not.
		if (GameSettings.ParlourMenu == null) return;
		GameSettings.ParlourMenu.RemoveMenu(this);
	}
}
