/*
 * Records screen with a back arrow and a trophy button that flips between the scores and
 * achievements pages. The button icon always shows the page it leads to: achievements while scores
 * show. Back clears the parent's DisplayingGUI flag, fades out, tells the page to close both lists
 * and resets the icon; Escape acts as back and the Menu key as the toggle.
 */
using UnityEngine;

public class RecordsPageMenu : MenuSystem
{
	public RecordsPageComponent ActivePage;
	public Texture2D IconAchievements;
	public Texture2D IconRecords;
	public TicketMenu ParentMenu;
	GUITexture _toggleTrophy;

	protected override void InitializeMenu()
	{
		AddButton("BackArrow", OnPressButtonBackArrow);
		_toggleTrophy = AddButton("ToggleTrophy", OnPressButtonToggleTrophy);
		_toggleTrophy.texture = IconAchievements;
	}

	void OnPressButtonToggleTrophy()
	{
		ActivePage.TogglePage();
		_toggleTrophy.texture = _toggleTrophy.texture == IconAchievements ? IconRecords : IconAchievements;
	}

	void OnPressButtonBackArrow()
	{
		ParentMenu.DisplayingGUI = false;
		CloseMenu(MenuTransitionMode.Fade);
		ActivePage.SendMessage("MSG_OnCloseScores");
		ActivePage.SendMessage("MSG_OnCloseAchievements");
		_toggleTrophy.texture = IconAchievements;
	}

	protected override void HandleAndroidInput()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			OnPressButtonBackArrow();
		}
		else if (Input.GetKeyDown(KeyCode.Menu))
		{
			OnPressButtonToggleTrophy();
		}
	}
}
