/*
 * A single Continue button, plus the Escape or Menu key, calls OnPressContinue on the parlour
 * manager, which runs ToggleMenu.
 */
using UnityEngine;

public class ResumeButtonMenu : TicketMenuBase
{
	protected override void InitializeMenu()
	{
		AddButton("Continue", OnPressResume);
	}

    protected override void HandleAndroidInput()
    {
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
        {
            GameSettings.ParlourMenu.OnPressContinue();
        }
    }

    void OnPressResume(bool altFunction)
	{
		GameSettings.ParlourMenu.OnPressContinue();
	}
}
