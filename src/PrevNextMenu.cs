/*
 * Paging controls for a RulesPage: the arrow buttons and taps in the top or bottom half of the
 * screen go to the previous or next page, and Escape goes back a page. The page ends paging by
 * calling OnRulesPageClose, which clears the parent menu's DisplayingGUI flag and closes this menu
 * instantly.
 */
using UnityEngine;

public class PrevNextMenu : MenuSystem {
	GUITexture _prevArrow;
	GUITexture _nextArrow;
	public RulesPage ActivePage;
	public TicketMenu ParentMenu;

	protected override void InitializeMenu()
	{
		_prevArrow = AddButton("PrevArrow", OnPressButtonPrevPage);
		_nextArrow = AddButton("NextArrow", OnPressButtonNextPage);
		AllowTapInEachHalf = true;
		TapInTopHalfButton = OnPressButtonPrevPage;
		TapInBottomHalfButton = OnPressButtonNextPage;
	}

	public void DisplayPrevArrow(bool display)
	{
		_prevArrow.enabled = display;
	}

	public void DisplayNextArrow(bool display)
	{
		_nextArrow.enabled = display;
	}

	void OnPressButtonNextPage()
	{
		ActivePage.NextPage(this);
	}

	void OnPressButtonPrevPage()
	{
		ActivePage.PrevPage(this);
	}

	protected override void HandleAndroidInput()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			OnPressButtonPrevPage();
		}
	}

	public void OnRulesPageClose()
	{
		ParentMenu.DisplayingGUI = false;
		CloseMenu(MenuTransitionMode.Instant);
	}
}
