/*
 * Builds the main scene in code and wires it to a ParlourMenuManager. It makes a root "Parlour"
 * holding the baseball and cricket booths, each booth's pages, the dressing, three GUI cameras,
 * the full-screen GUI screens, the menus and the ticket strips. Tickets reads the ticket prefabs,
 * the face materials and the ticket camera from static fields, so Build creates all of them before
 * its first Tickets call.
 */
using System;
using UnityEngine;

/// <summary>
/// The "Main" scene: the parlour's booths, the GUI cameras and screens, and every menu, wired to
/// ParlourMenuManager as the editor would.
/// </summary>
static class MainScene
{
	/// <summary>Ticket menus sit around this height, seen by GuiCamera1.</summary>
	const float TicketY = 1000;

	/// <summary>Placeholder credits, at least the 50 lines LoadCreditsText scrolls before it starts again.</summary>
	const string Credits = @"THE PARLOUR
Placeholder credits

Game design
The game design team
Placeholder name one
Placeholder name two

Programming
The programming team
Placeholder name one
Placeholder name two

Booth art
The booth art team
Placeholder name one
Placeholder name two

Menu art
The menu art team
Placeholder name one
Placeholder name two

Animation
The animation team
Placeholder name one
Placeholder name two

Music
The music team
Placeholder name one
Placeholder name two

Sound effects
The sound effects team
Placeholder name one
Placeholder name two

Testing
The testing team
Placeholder name one
Placeholder name two

Production
The production team
Placeholder name one
Placeholder name two

Special thanks
The special thanks team
Placeholder name one
Placeholder name two

Thanks for playing";

	/// <summary>
	/// Shared with Tickets. Build sets them before the first strip and overwrites them on each
	/// Build, so every strip made in one build shares the same prefabs and materials.
	/// </summary>
	static GameObject _ticket, _ticketWithMask, _arrow;
	static Material[] _faces;
	static Camera _ticketCamera;

	/// <summary>
	/// When debug is set, a DebugGUITexture goes on GuiCamera2 here and Dressing adds its debug
	/// objects.
	/// </summary>
	public static void Build(bool debug)
	{
		var parlour = Kit.Obj("Parlour");
		var baseball = BaseballBooth.Build(parlour.transform, new Vector3(0, 0, 0));
		// The cricket booth sits 200 units along x. Kit.Booth places each booth's cameras at its
		// origin plus a fixed offset, so these cameras frame the cricket booth rather than the
		// baseball one.
		var cricket = CricketBooth.Build(parlour.transform, new Vector3(200, 0, 0));
		// Each booth's pages go under a root object of their own, not under the booth.
		BoothPages(baseball, "Baseball", typeof(BBAchievementsPage));
		BoothPages(cricket, "Cricket", typeof(CKAchievementsPage));
		Dressing.Build(debug, baseball, cricket);

		var guiCamera0 = Kit.Add<Camera>("GuiCamera0");
		// Looks from z = 50 back toward z = 0 at TicketY. With orthographicSize 60 it sees from
		// 940 to 1060 in y, which holds both ticket rows, 970 and 1035.
		_ticketCamera = Kit.Cam("GuiCamera1", null, new Vector3(0, TicketY, 50), new Vector3(0, TicketY, 0));
		_ticketCamera.orthographic = true;
		_ticketCamera.orthographicSize = 60;
		var guiCamera2 = Kit.Add<Camera>("GuiCamera2");
		if (debug) guiCamera2.gameObject.AddComponent<DebugGUITexture>();

		var screens = Kit.Add<GUIScreenParent>("GUIScreenParent");
		screens.CreditsScreen = Kit.Gui("CreditsScreen", screens.transform, 0.5f, 0.5f, 1, 1);
		screens.CreditsScreen.gameObject.AddComponent<TextMesh>();
		// The Credits constant is wrapped in a TextAsset for LoadCreditsText to read.
		screens.CreditsScreen.gameObject.AddComponent<LoadCreditsText>().TextFile = new TextAsset(Credits);
		screens.GameOver = Kit.Gui("GameOver", screens.transform, 0.5f, 0.6f, 0.6f, 0.3f);
		screens.BlackOverlay = Kit.Gui("BlackOverlay", screens.transform, 0.5f, 0.5f, 1, 1);
		// Alpha 0, so the full-screen overlay starts invisible.
		screens.BlackOverlay.color = new Color(0, 0, 0, 0);
		screens.Hints = Kit.Gui("Hints", screens.transform, 0.5f, 0.5f, 0.8f, 0.6f);

		_ticket = Kit.Prefab("Ticket");
		// The ticket is 100 by 30 units, the same as each strip's TouchSelectCollider. The first
		// material is the back, the second a blank face.
		_ticket.transform.localScale = new Vector3(100, 30, 1);
		_ticket.AddComponent<MeshRenderer>().sharedMaterials = new[] { Kit.Mat("TicketBack"), Kit.Mat("Blank") };
		_ticketWithMask = Kit.Prefab("TicketWithMask");
		Kit.Obj("MaskObject", _ticketWithMask.transform).AddComponent<MeshRenderer>().sharedMaterial = Kit.Mat("Stars");
		_arrow = Kit.Prefab("TicketArrow");
		_arrow.AddComponent<MeshRenderer>().sharedMaterial = Kit.Mat("TicketArrow");
		// One material for each face name, in this order, handed to every strip as
		// ButtonMaterials.
		_faces = Array.ConvertAll(new[] { "Restart", "Return", "Help", "HighScores", "Music", "SoundFX", "About", "Continue" }, Kit.Mat);

		var floating = Menu<FloatingParlourMenu>("FloatingParlourMenu", false, "PlayGame", 0.5f, 0.12f, "LeftArrow", 0.07f, 0.5f, "RightArrow", 0.93f, 0.5f);
		floating.GameLogo = Kit.Gui("GameLogo", floating.transform, 0.5f, 0.85f, 0.4f, 0.15f);
		// The cog and camera menus are the only ones built here with CanAlwaysHaveInput set.
		var cog = Menu<AlwaysThereMenu>("CogMenu", false, "DisplayMenu", 0.94f, 0.92f);
		cog.CanAlwaysHaveInput = true;
		cog.Cog = Kit.Tex("Cog");
		cog.Pause = Kit.Tex("Pause");
		cog.Back = Kit.Tex("Back");
		var cameraMenu = Menu<InGameMenu>("CameraMenu", false, "ChangeCamera", 0.06f, 0.92f);
		cameraMenu.CanAlwaysHaveInput = true;
		var prepare = Menu<PrepareToPlayMenu>("PrepareToPlayMenu", true, "InsertCoin", 0.5f, 0.15f, "ReturnToParlour", 0.1f, 0.1f);
		Kit.Gui("Hints", prepare.transform, 0.5f, 0.55f, 0.7f, 0.5f);
		Menu<PrepareToPlayOptionsMenu>("PrepareToPlayOptionsMenu", true, "ExitToParlour", 0.35f, 0.5f, "Resume", 0.65f, 0.5f);

		// Frames run scripts in the order they are added. ParlourMenuManager's Start opens the menus
		// above, so it comes after them; it reads the back key before the ticket strips, which read
		// a key or release before the full-screen pages, so what closes one reaches none beneath.
		var m = Kit.Add<ParlourMenuManager>("ParlourMenuManager");
		// Three strips share the row 30 below TicketY (970), and two share the row 35 above it
		// (1035).
		m.PrepareToPlayTicketMenuParent = Tickets<PrepareToPlayTicketMenu>("PrepareToPlayTicketMenu", -30);
		m.PauseMenuParent = Tickets<PauseMenu>("PauseMenu", -30);
		m.GameOverTicketMenu = Tickets<GameOverTicketMenu>("GameOverTicketMenu", -30);
		m.ResumeButtonMenu = Tickets<ResumeButtonMenu>("ResumeButtonMenu", 35);
		m.HighScoreTicketMenu = Tickets<HighScoreTicketMenu>("HighScoreTicketMenu", 35);
		m.PrevNextMenu = Menu<PrevNextMenu>("PrevNextMenu", true, "PrevArrow", 0.07f, 0.5f, "NextArrow", 0.93f, 0.5f);
		var records = m.RecordsPageMenu = Menu<RecordsPageMenu>("RecordsPageMenu", true, "BackArrow", 0.07f, 0.08f, "ToggleTrophy", 0.93f, 0.08f);
		records.IconAchievements = Kit.Tex("IconAchievements");
		records.IconRecords = Kit.Tex("IconRecords");
		m.AboutPageMenu = Menu<AboutPageMenu>("AboutPageMenu", true, "BackArrow", 0.07f, 0.08f, "FacebookLink", 0.4f, 0.08f, "TwitterLink", 0.6f, 0.08f, "RenvoBexLink", 0.8f, 0.08f);

		var achievementSuper = Kit.Obj("AchievementSuper");
		achievementSuper.AddComponent<MeshRenderer>().sharedMaterial = Kit.Mat("AchievementSuper");
		// Built with a 2-second clip that plays once; it is not looped and not started here.
		Kit.Anim(achievementSuper, "AchievementSuper", 2);
		var roundSuper = Kit.Obj("RoundSuper");
		roundSuper.AddComponent<MeshRenderer>().sharedMaterial = Kit.Mat("RoundSuper");
		Kit.Anim(roundSuper, "RoundSuper", 2);

		m.ParlourBooths = new ParlourBooth[] { baseball, cricket };
		m.GuiCamera0 = guiCamera0;
		m.GuiCamera1 = _ticketCamera;
		m.GuiCamera2 = guiCamera2;
		m.FloatingParlourMenu = floating;
		m.CogMenu = cog;
		m.CameraMenu = cameraMenu;
		m.PrepareToPlaymenu = prepare;
		m.AchievementSuper = achievementSuper;
		m.RoundSuper = roundSuper;
		Kit.Add<GUIScreenRes>("GUIScreenRes");
	}

	/// <summary>A MenuSystem with its buttons, given as name, x, y in screen fractions.</summary>
	static T Menu<T>(string name, bool stealsFocus, params object[] buttons) where T : MenuSystem
	{
		var menu = Kit.Add<T>(name);
		menu.StealsFocus = stealsFocus;
		menu.HoverOffColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		menu.HoverOnColor = new Color(0.8f, 0.8f, 0.8f, 0.5f);
		// Buttons come in triples of name, x, y. Each coordinate is unboxed as float, so it must
		// be passed as a float (0.5f, not 0.5) or the cast throws. A count that is not a multiple
		// of three reads past the end of the array. Every button is 0.12 by 0.1 of the screen.
		for (int i = 0; i < buttons.Length; i += 3)
			Kit.Gui((string)buttons[i], menu.transform, (float)buttons[i + 1], (float)buttons[i + 2], 0.12f, 0.1f);
		return menu;
	}

	/// <summary>A ticket strip row above or below the ticket camera's centre, with its touch colliders.</summary>
	static T Tickets<T>(string name, float row) where T : TicketMenu
	{
		// row is an offset from TicketY, so -30 gives 970. With no parent this is the world
		// position, and the strip and both of its colliders share it.
		var position = new Vector3(0, TicketY + row, 0);
		var menu = Kit.Add<T>(name, null, position);
		menu.TicketPrefab = _ticket;
		menu.TicketWithMaskPrefab = _ticketWithMask;
		menu.ArrowPrefab = _arrow;
		menu.ButtonMaterials = _faces;
		menu.TouchCamera = _ticketCamera;
		// The touch collider is 320 units wide, over three tickets' width. The select collider,
		// 100 by 30, matches one ticket at the same centre.
		menu.TouchCollider = Kit.Add<BoxCollider>(name + "TouchCollider", null, position);
		menu.TouchCollider.transform.localScale = new Vector3(320, 30, 1);
		menu.TouchSelectCollider = Kit.Add<BoxCollider>(name + "TouchSelectCollider", null, position);
		menu.TouchSelectCollider.transform.localScale = new Vector3(100, 30, 1);
		return menu;
	}

	/// <summary>A booth's logo, hints, rules pages, records page with its achievements, and round supers.</summary>
	static void BoothPages(ParlourGame game, string name, Type achievementsPage)
	{
		var pages = Kit.Obj(name + "Pages");
		game.GameLogo = Kit.Gui(name + "Logo", pages.transform, 0.5f, 0.85f, 0.4f, 0.15f);
		game.GameHints = Kit.Tex(name + "Hints");
		game.RulesFirstPage = Kit.Gui(name + "Rules", pages.transform, 0.5f, 0.5f, 1, 1);
		game.RulesFirstPage.gameObject.AddComponent<RulesPage>().Pages = new Texture[] { Kit.Tex(name + "Rules1"), Kit.Tex(name + "Rules2"), Kit.Tex(name + "Rules3") };
		game.RecordsPage = Kit.Gui(name + "Records", pages.transform, 0.5f, 0.5f, 1, 1);
		var records = game.RecordsPage.gameObject.AddComponent<RecordsPage>();
		// Every records line sits at x 0.7, with y set per line from 0.7 down in steps of 0.08 to
		// 0.3.
		Func<string, float, GUIText> text = (n, y) => Kit.Text(name + n, game.RecordsPage.transform, 0.7f, y);
		records.HighScore = text("HighScore", 0.7f);
		records.AverageScore = text("AverageScore", 0.62f);
		records.GamesPlayed = text("GamesPlayed", 0.54f);
		records.HotStreak = text("HotStreak", 0.46f);
		records.LastScore = text("LastScore", 0.38f);
		records.TotalScore = text("TotalScore", 0.3f);
		game.RecordsPage.gameObject.AddComponent<RecordsPageComponent>().Pages = new Texture[] { Kit.Tex(name + "RecordsPage"), Kit.Tex(name + "AchievementsPage") };
		var tick = Kit.Prefab(name + "Tick");
		tick.AddComponent<GUITexture>().texture = Kit.Tex("Tick");
		((AchievementsPage)game.RecordsPage.gameObject.AddComponent(achievementsPage)).Tick = tick;
		// Four round materials per booth, named for example "BaseballRound1" to "BaseballRound4".
		game.RoundSupers = Array.ConvertAll(new[] { 1, 2, 3, 4 }, i => Kit.Mat(name + "Round" + i));
	}
}
