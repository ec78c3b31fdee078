/*
 * Follows the boot sequence from the loading screen through to booth select.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void LoadingScreenWaitsForMainThenATapFadesItAndLetsInputThrough()
	{
		Game.Boot();
		Player.Wait(0.5f);
		Assert.Contains("sound MusicAmbient", Player.Look());
		// A tap while the main scene is still loading changes nothing: the loading screen stays
		// and no menus exist yet.
		Player.Tap(500, 100);
		Player.Wait(0.2f);
		Assert.True(GameSettings.LoadingScreenIsActive);
		Assert.Null(Game.Menus);
		Player.Wait(0.8f);
		string screen = Player.Look();
		Assert.Contains("gui EnterButton", screen);
		Assert.DoesNotContain("LoadingButton", screen);
		Assert.Contains("animation EnterButtonParent", screen);
		// Once the enter button shows, a tap dismisses the screen, which lingers briefly before it
		// is removed, and the arrows then work.
		Player.Tap(500, 100);
		Player.Wait(0.5f);
		Assert.False(GameSettings.LoadingScreenIsActive);
		Assert.Contains("active True", Player.Look("LoadingScreen"));
		Player.Wait(1);
		Assert.Equal("no object LoadingScreen", Player.Look("LoadingScreen"));
		Game.Tap("RightArrow");
		Player.Wait(1);
		Assert.Equal(200, Camera.main.transform.position.x, 1);
	}
}
