using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

// The engine and the scripts keep static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host does, from a fresh engine, and plays it through the host's commands.
/// </summary>
static class Game
{
	public static readonly StringBuilder Log = new StringBuilder();

	/// <summary>A fresh engine with the Title scene loaded; the loading screen not yet passed.</summary>
	public static void Boot(string prefsFile = null)
	{
		GameSettings.CurrentGame = null;
		GameSettings.ParlourMenu = null;
		ParlourMenuManager.InGame = false;
		OnRemoveLoadingScreen.Alpha = 1;
		BaseballHitArea.CurrentArea = null;
		typeof(MenuBase).GetField("LastMenuButtonPressTime", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, -1f);
		Player.Start(prefsFile: prefsFile);
		Log.Clear();
		Host.Log = line => Log.AppendLine(line);
	}

	/// <summary>Booted and past the loading screen, at booth select.</summary>
	public static void Start(string prefsFile = null)
	{
		Boot(prefsFile);
		Player.Wait(1.5f);
		Player.Tap(500, 100);
		Player.Wait(1.5f);
	}

	public static ParlourMenuManager Menus { get { return GameSettings.ParlourMenu; } }

	public static T Find<T>(string name) where T : Component { return Host.All<T>().First(c => c.name == name); }

	/// <summary>Taps the middle of the named GUITexture.</summary>
	public static void Tap(string gui)
	{
		var rect = Host.All<GUITexture>().First(g => g.name == gui && g.gameObject.activeInHierarchy).GetScreenRect();
		Player.Tap(rect.x + rect.width / 2, rect.y + rect.height / 2);
		Player.Wait(0.3f);
	}

	/// <summary>Enters the booth in view: PlayGame, then the glide in.</summary>
	public static void Enter()
	{
		Tap("PlayGame");
		Player.Wait(2.5f);
	}

	/// <summary>Taps the centred ticket of a strip (at screen height y), on its right quarter when alt.</summary>
	public static void TapTicket(float y, bool alt = false)
	{
		Player.Tap(alt ? 800 : 512, y);
		Player.Wait(0.8f);
	}

	public const float LowerStrip = 192, UpperStrip = 608;
}
