/*
 * Shows one of several textures on its GUITexture; page 0 shows scores and any other page
 * achievements, announced by SendMessage to its own object. Moving past either end closes the
 * given PrevNextMenu instead of showing a page.
 */
using UnityEngine;

public class RecordsPageComponent : GameBehaviour
{
	public Texture[] Pages;
	int _currentPage;

	public void OnOpen()
	{
		_currentPage = 0;
		UpdateCurrentPage();
	}

	void UpdateCurrentPage()
	{
		this.guiTexture.texture = Pages[_currentPage];
		if (_currentPage == 0)
		{
			gameObject.SendMessage("MSG_OnDisplayScores");
			gameObject.SendMessage("MSG_OnCloseAchievements");
		}
		else
		{
			gameObject.SendMessage("MSG_OnDisplayAchievements");
			gameObject.SendMessage("MSG_OnCloseScores");
		}
	}

	public void NextPage(PrevNextMenu prevNextMenu)
	{
		_currentPage++;
		if (_currentPage == Pages.Length)
		{
			prevNextMenu.OnRulesPageClose();
			return;
		}

		UpdateCurrentPage();
	}

	public void PrevPage(PrevNextMenu prevNextMenu)
	{
		_currentPage--;
		if (_currentPage < 0)
		{	
			prevNextMenu.OnRulesPageClose();
			return;
		}
		
		UpdateCurrentPage();
	}

	public void TogglePage()
	{

		_currentPage++;
		// Wraps after page 1 whatever the number of pages: 0 goes to 1, and 1 goes back to 0.
		if (_currentPage == 2)
		{
			_currentPage = 0;
		}
		UpdateCurrentPage();
	}
}
