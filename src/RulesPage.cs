using UnityEngine;

/// <summary>
/// A simple class that goes in accordance with PrevNextMenu to handle the user 
/// flipping the needed pages to see the rules of a game.
/// </summary>
public class RulesPage : GameBehaviour
{
    /// <summary>
    /// All the pages to flip between.
    /// </summary>
    public Texture[] Pages;
    
    /// <summary>
    /// The page we are currently on.
    /// </summary>
    private int _currentPage;

    /// <summary>
    /// Called when this page is displayed.
    /// </summary>
    public void OnOpen()
    {
        // Always restart on the first page, so reopening never shows the page a previous visit
        // stopped on.
        _currentPage = 0;
        UpdateCurrentPage();
    }

    /// <summary>
    /// Display the page corresponding to the number in the currentPage data member
    /// </summary>
    private void UpdateCurrentPage()
    {
        // Pages must be non-empty; with no pages this indexes out of range on open.
        guiTexture.texture = Pages[_currentPage];
    }

    /// <summary>
    /// Advance to the next page. If this is the last page, close the page.
    /// </summary>
    /// <param name="prevNextMenu"></param>
    public void NextPage(PrevNextMenu prevNextMenu)
    {
        _currentPage++;

        // Stepping past the last page closes instead of displaying, so the index briefly equals
        // Pages.Length and must not be used until OnOpen resets it.
        if (_currentPage == Pages.Length)
        {
            prevNextMenu.OnRulesPageClose();
            return;
        }

        UpdateCurrentPage();
    }

    /// <summary>
    /// Go back a page. If this is the first page, close the page.
    /// </summary>
    /// <param name="prevNextMenu"></param>
    public void PrevPage(PrevNextMenu prevNextMenu)
    {
        _currentPage--;

        // Stepping back from the first page closes the rules rather than wrapping to the end.
        if (_currentPage < 0)
        {
            prevNextMenu.OnRulesPageClose();
            return;
        }

        UpdateCurrentPage();
    }
}
