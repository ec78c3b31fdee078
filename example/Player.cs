using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The host's part of the player: registers the scenes, runs frames, feeds touches, the mouse and
/// keys, and tells what the screen shows.
/// </summary>
public static class Player
{
	static bool _desktop;

	public static void Start(bool desktop = false, bool debug = false, string prefsFile = null, int seed = 1)
	{
		Host.Reset(seed);
		PlayerPrefs.Use(prefsFile);
		_desktop = desktop;
		Application.platform = desktop ? RuntimePlatform.WindowsPlayer : RuntimePlatform.Android;
		Input.multiTouchEnabled = !desktop;
		Host.RegisterScene("Title", TitleScene.Build);
		Host.RegisterScene("Main", () => MainScene.Build(debug));
		Host.LoadLevel("Title");
	}

	public static void Wait(float seconds) { Host.Run(seconds); }

	/// <summary>Touches the screen at pixel x, y for one frame, then lifts.</summary>
	public static void Tap(float x, float y) { Drag(x, y, x, y, 0); }

	/// <summary>Touches at x1, y1, moves to x2, y2 over the given seconds, then lifts.</summary>
	public static void Drag(float x1, float y1, float x2, float y2, float seconds)
	{
		int steps = Math.Max(0, (int)Math.Round(seconds / Time.fixedDeltaTime));
		Touch(new Vector2(x1, y1), new Vector2(), TouchPhase.Began);
		var last = new Vector2(x1, y1);
		for (int i = 1; i <= steps; i++)
		{
			var p = (Vector2)Vector3.Lerp(new Vector3(x1, y1), new Vector3(x2, y2), (float)i / steps);
			Touch(p, (Vector2)((Vector3)p - (Vector3)last), p.x == last.x && p.y == last.y ? TouchPhase.Stationary : TouchPhase.Moved);
			last = p;
		}
		Touch(last, new Vector2(), TouchPhase.Ended);
		Input.touches = new Touch[0];
		Input.MouseButton = false;
	}

	static void Touch(Vector2 position, Vector2 delta, TouchPhase phase)
	{
		Input.mousePosition = position;
		Input.MouseButton = phase != TouchPhase.Ended;
		if (!_desktop) Input.touches = new[] { new Touch { position = position, deltaPosition = delta, phase = phase } };
		Host.Step();
	}

	public static void Key(string name)
	{
		Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), name, true));
		Host.Step();
	}

	/// <summary>What the screen shows, one line a thing.</summary>
	public static string Look()
	{
		var s = new StringBuilder();
		var cam = Camera.main;
		if (cam != null) s.AppendLine("camera " + cam.transform.position + " rotation " + cam.transform.eulerAngles);
		foreach (var g in Host.All<GUITexture>().Where(g => g.enabled && g.gameObject.activeInHierarchy))
			s.AppendLine(string.Format(CultureInfo.InvariantCulture, "gui {0} texture {1} rect {2} alpha {3:F2}", g.name, g.texture == null ? "none" : g.texture.name, g.GetScreenRect(), g.color.a));
		foreach (var t in Host.All<GUIText>().Where(t => t.enabled && t.gameObject.activeInHierarchy))
			s.AppendLine("text " + t.name + " \"" + t.text + "\"");
		foreach (var t in Host.All<TextMesh>().Where(t => t.gameObject.activeInHierarchy && (t.guiTexture == null || t.guiTexture.enabled)))
			s.AppendLine("text " + t.name + " \"" + t.text.Trim().Replace(Environment.NewLine, " | ") + "\"");
		foreach (var c in Host.All<PennyArcadeControl>().Where(c => c.gameObject.activeInHierarchy && cam != null))
			s.AppendLine("control " + c.name + " at " + (Vector2)cam.WorldToScreenPoint(c.transform.position));
		foreach (var b in Host.All<Rigidbody>().Where(b => !b.isKinematic && b.velocity.sqrMagnitude > 0.01f && b.gameObject.activeInHierarchy && cam != null))
			s.AppendLine("body " + b.name + " at " + (Vector2)cam.WorldToScreenPoint(b.transform.position));
		foreach (var a in Host.All<AudioSource>().Where(a => a.isPlaying))
			s.AppendLine("sound " + a.clip.name);
		foreach (var a in Host.All<Animation>().Where(a => a.isPlaying && a.gameObject.activeInHierarchy))
			s.AppendLine("animation " + a.name);
		return s.ToString();
	}

	/// <summary>One object's pose, active state and material.</summary>
	public static string Look(string name)
	{
		var t = Host.All<Transform>().FirstOrDefault(x => x.name == name);
		if (t == null) return "no object " + name;
		var r = t.GetComponent<Renderer>();
		return name + " position " + t.position + " rotation " + t.eulerAngles + " scale " + t.localScale + " active " + t.gameObject.activeInHierarchy
			+ " material " + (r == null || r.sharedMaterial == null ? "none" : r.sharedMaterial.name);
	}
}
