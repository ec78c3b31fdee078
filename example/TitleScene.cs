/*
 * Build fills the title scene through the Kit helpers: a main camera tagged MainCamera with a
 * CameraBob, the game's manager objects, and a MenuSoundParent whose clip fields are filled by
 * name. It also builds a LoadingScreen object holding a background, a logo, an animated loading
 * button and an enter button under its own parent.
 */
using UnityEngine;

/// <summary>
/// The "Title" scene: camera, the game's managers, and the loading screen.
/// </summary>
static class TitleScene
{
	public static void Build()
	{
		var cam = Kit.Add<Camera>("Main Camera");
		cam.tag = "MainCamera";
		cam.gameObject.AddComponent<CameraBob>().BobAmount = 0.1f;

		Kit.Add<InputManager>("InputManager");
		Kit.Add<SoundManager>("SoundManager").TestSound = Kit.Clip("TestSound", 1);
		Kit.Add<GameParent>("GameParent");
		Kit.Add<AchievementTestScript>("AchievementTestScript");

		var sounds = Kit.Add<MenuSoundParent>("MenuSoundParent");
		sounds.MusicAmbient = Kit.Clip("MusicAmbient", 60);
		sounds.Ambient = Kit.Clip("Ambient", 60);
		sounds.InsertCoin = Kit.Clip("InsertCoin");
		sounds.EnterGame = Kit.Clip("EnterGame");
		sounds.RoundSuper = Kit.Clip("RoundSuper");
		sounds.TicketMenu = Kit.Clip("TicketMenu", 0.5f);

		var screen = Kit.Obj("LoadingScreen");
		Kit.Gui("LoadingBackground", screen.transform, 0.5f, 0.5f, 1, 1).gameObject.AddComponent<LoadingScreenFadeChild>();
		var logo = Kit.Obj("LoadingLogo", screen.transform, new Vector3(0, 0, 5));
		logo.AddComponent<MeshRenderer>().sharedMaterial = Kit.Mat("LoadingLogo");
		logo.AddComponent<LoadingScreenFadeChild>();

		var loadingButton = Kit.Gui("LoadingButton", screen.transform, 0.5f, 0.2f, 0.3f, 0.1f, "Loading0");
		loadingButton.gameObject.AddComponent<AnimatedGUITexture>().Textures = new Texture[] { Kit.Tex("Loading0"), Kit.Tex("Loading1"), Kit.Tex("Loading2") };

		var enterParent = Kit.Obj("EnterButtonParent", screen.transform);
		// Kit.Anim is given the parent rather than the button, and the enter button is then made
		// that parent's child, so the button sits under the animated object.
		Kit.Anim(enterParent, "EnterButtonPulse", 1);
		var enterButton = Kit.Gui("EnterButton", enterParent.transform, 0.5f, 0.2f, 0.3f, 0.1f);

		// LoadScene goes on the screen only after both buttons exist, since it is handed their
		// GameObjects rather than their GUI components.
		var load = screen.AddComponent<LoadScene>();
		load.LoadingButton = loadingButton.gameObject;
		load.EnterButton = enterButton.gameObject;
		screen.AddComponent<OnRemoveLoadingScreen>();
	}
}
