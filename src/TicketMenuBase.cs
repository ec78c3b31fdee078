/*
 * Adds shared button handlers for ticket menus: music and effects volume steps, and opening the
 * current game's records or rules page. Each handler gets the alt flag that TicketMenu's tap sets
 * when the touch lands in the right quarter of the screen. For the volume buttons the flag means
 * up and its absence means down, and afterwards UpdateMenuValues refreshes the tickets. The page
 * handlers show the page texture through DisplayGUITexture, open the matching overlay menu and
 * give it this menu as parent.
 */
using UnityEngine;

public abstract class TicketMenuBase : TicketMenu
{
    private const float StarSpacing = 0.0675f;

    /// <summary>
    /// Scale the ticket mask to show the given value.
    /// </summary>
    /// <param name="maskTransform"></param>
    /// <param name="volume"></param>
    protected void SetValueOnTicketMask(Transform maskTransform, int volume)
    {
        var tempScale = maskTransform.localScale;
        // Mask width grows linearly with the value; e.g. a value of 4 gives an x scale of 0.27.
        tempScale.x = StarSpacing * volume;
        maskTransform.transform.localScale = tempScale;
    }

    protected void OnPressMusic(bool altFunction)
    {
        if(altFunction)
        {
            UserSettings.MusicVolumeUp();
        }
        else
        {
            UserSettings.MusicVolumeDown();
        }

        UpdateMenuValues();
    }

    /// <summary>
    /// Show the highscores for the current game we are playing.
    /// </summary>
    /// <param name="altFunction"></param>
    protected void OnPressHighScores(bool altFunction)
    {
        var currentGame = GameSettings.ParlourMenu.CurrentBooth as ParlourGame;

        // Nothing happens unless the current booth is a ParlourGame and no page is already shown,
        // since DisplayGUITexture allows only one at a time.
        if (currentGame == null || DisplayingGUI)
        {
            return;
        }

        if (currentGame.RecordsPage == null)
        {
            Debug.LogWarning("RecordsPage is not assigned to CurrentGame: " + currentGame);
            return;
        }

        currentGame.UpdateRecordsPage();
        DisplayGUITexture(currentGame.RecordsPage);
        GameSettings.ParlourMenu.RecordsPageMenu.OpenMenu(MenuTransitionMode.Fade);
        var recordsPageComponent = currentGame.RecordsPage.GetComponent<RecordsPageComponent>();
        GameSettings.ParlourMenu.RecordsPageMenu.ParentMenu = this;
        GameSettings.ParlourMenu.RecordsPageMenu.ActivePage = recordsPageComponent;
        recordsPageComponent.OnOpen();

    }

    /// <summary>
    /// Show the Tutorial screens for the current game we are playing. 
    /// </summary>
    /// <param name="altFunction"></param>
    protected void OnPressHelp(bool altFunction)
    {
        if (GameSettings.ParlourMenu.CurrentBooth == null || DisplayingGUI)
        {
            return;
        }

        var currentGame = GameSettings.ParlourMenu.CurrentBooth as ParlourGame;

        if (currentGame == null)
        {
            Debug.LogWarning("not looking at a game booth");
            return;
        }

        if (currentGame.RulesFirstPage == null)
        {
            Debug.LogWarning("RulesPage is not assigned to CurrentGame: " + GameSettings.CurrentGame);
            return;
        }

        // DisplayGUITexture runs before the overlay menu opens, so the cog menu is already closed
        // and the page's texts enabled.
        DisplayGUITexture(currentGame.RulesFirstPage);
        GameSettings.ParlourMenu.PrevNextMenu.OpenMenu(MenuTransitionMode.Fade);
        var rulesPageComponent = currentGame.RulesFirstPage.GetComponent<RulesPage>();

        GameSettings.ParlourMenu.PrevNextMenu.ActivePage = rulesPageComponent;
        GameSettings.ParlourMenu.PrevNextMenu.ParentMenu = this;
        // OnOpen shows the first texture in Pages; stepping before it or past the last calls
        // OnRulesPageClose on the PrevNextMenu.
        rulesPageComponent.OnOpen();
    }

    protected void OnPressSoundFX(bool altFunction)
    {
        if (altFunction)
        {
            UserSettings.SoundFXVolumeUp();
        }
        else
        {
            UserSettings.SoundFXVolumeDown();
        }

        UpdateMenuValues();
    }
}
