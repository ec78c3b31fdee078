/*
 * Wires the about screen's four buttons to handlers. Three open external web pages in the system
 * browser through Application.OpenURL. The back arrow, also reached by the Android Escape key,
 * fades the menu out after clearing the owning ticket menu's DisplayingGUI flag.
 */
using UnityEngine;

public class AboutPageMenu : MenuSystem
{
    private GUITexture _backArrow;
    public RulesPage ActivePage;
    public TicketMenu ParentMenu;

    protected override void InitializeMenu()
    {
        AddButton("BackArrow", OnPressButtonBackArrow);
        AddButton("FacebookLink", OnPressButtonFacebook);
        AddButton("TwitterLink", OnPressButtonTwitter);
        AddButton("RenvoBexLink", OnPressButtonRenvoBex);
    }

    private void OnPressButtonRenvoBex()
    {
        Application.OpenURL("http://examplestudio.example/games/pennyparlor/");
    }

    private void OnPressButtonTwitter()
    {
        Application.OpenURL("https://twitter.com/#!/ExampleStudio");
    }

    private void OnPressButtonFacebook()
    {
        Application.OpenURL("http://www.facebook.com/ExampleStudio");
    }

    private void OnPressButtonBackArrow()
    {
        Close();
    }

    /// <summary>
    /// ParentMenu must be assigned, because its DisplayingGUI flag is cleared before the fade
    /// starts.
    /// </summary>
    public void Close()
    {
        ParentMenu.DisplayingGUI = false;
        CloseMenu(MenuTransitionMode.Fade);
    }

    protected override void HandleAndroidInput()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnPressButtonBackArrow();
        }
    }
}
