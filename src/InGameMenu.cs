/// <summary>
/// Provides a menu with one button that switches to the parlour menu's next camera.
/// </summary>
public class InGameMenu : MenuSystem
{
	protected override void InitializeMenu()
	{
		AddButton("ChangeCamera", ChangeCamera);
	}

	private void ChangeCamera()
	{
		GameSettings.ParlourMenu.SelectNextCamera();
	}
}
