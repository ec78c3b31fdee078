/*
 * Checks the booths' scenery and helper scripts in a booted game. These cover score-barrel digits
 * and the world clock, one barrel's roll, and the lamp, backdrop, sign and banner dressing. They
 * also cover pieces that pause and reset with their booth, the fade, quad mesh, maths and
 * transform helpers, the prefab pool and the debug key. Private state is read by reflection where
 * no property shows it.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Score barrels, the booths' dressing, the helpers and the debug aids.</summary>
public class DressingTests
{
	/// <summary>
	/// Returns barrel values in child order, with index 0 holding the lowest digit, as
	/// ClockShowsTheTimeOfDay checks against Value % 10.
	/// </summary>
	static int[] Digits(ScoreBarrelSystem s) { return s.GetComponentsInChildren<ScoreBarrel>().Select(b => b.Value).ToArray(); }

	static GameObject Obj(string name, Transform parent = null)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		return go;
	}

	[Fact]
	public void ClockShowsTheTimeOfDay()
	{
		Game.Start();
		var clock = Game.Find<ScoreBarrelSystem>("WorldClock");
		// Allows up to two seconds between seconds-since-midnight and the clock's value.
		Assert.InRange(clock.Value, (int)DateTime.Now.TimeOfDay.TotalSeconds - 2, (int)DateTime.Now.TimeOfDay.TotalSeconds);
		Assert.Equal(clock.Value % 10, Digits(clock)[0]);
	}

	[Fact]
	public void BarrelsShowDigitsAndTheClockHMMSS()
	{
		Game.Start();
		var clock = Game.Find<ScoreBarrelSystem>("WorldClock");
		clock.Value = 3725;
		// 3725 s is 1 h 02 min 05 s, read lowest digit first as 5,0,2,0,1,0.
		Assert.Equal(new[] { 5, 0, 2, 0, 1, 0 }, Digits(clock));
		clock.IsClock = false;
		clock.Value = 10205;
		Assert.Equal(new[] { 5, 0, 2, 0, 1, 0 }, Digits(clock));
		clock.Value = 1234567;
		// A value over six digits holds the display at 999999.
		Assert.Equal(new[] { 9, 9, 9, 9, 9, 9 }, Digits(clock));
		clock.Value = 0;
		Assert.Equal(new int[6], Digits(clock));
	}

	[Fact]
	public void BarrelRollsTheShortWayRound()
	{
		Game.Boot();
		var barrel = Obj("Barrel").AddComponent<ScoreBarrel>();
		barrel.Speed = 10;
		barrel.RunToClosest = true;
		var angle = typeof(ScoreBarrel).GetField("_currentAngle", BindingFlags.NonPublic | BindingFlags.Instance);
		foreach (var c in new[] { new[] { 1, 0, -1 }, new[] { 8, 3, 1 }, new[] { 3, 8, 1 }, new[] { 7, 1, 1 }, new[] { 0, 6, -1 } })
		{
			barrel.Value = c[0];
			barrel.SnapToValue();
			barrel.Value = c[1];
			Host.Step();
			// The expected angle is the start digit's 36° slot moved 0.2° the short way, c[2]. For
			// example, 7→1 goes up through 8, 9, 0 (4 steps, not 6) for +1, 0→6 goes down for −1,
			// and a 5–5 tie like 8→3 goes +1.
			Assert.Equal((360 + c[0] * 36 + c[2] * 0.2f) % 360, (float)angle.GetValue(barrel), 3);
		}
	}

	[Fact]
	public void DressingDoesItsWork()
	{
		Game.Start();
		Assert.Equal(new Vector3(100, 25, 10), Game.Find<Transform>("Lamp").position);
		Assert.Equal(4f / 3 * 10, Game.Find<Transform>("Backdrop").localScale.x, 3);
		Assert.Equal(3001, Game.Find<Renderer>("SignGlass").material.renderQueue);
		Assert.Equal(20, Game.Find<Renderer>("SignStripes").material.mainTextureScale.x);
		var sign = Game.Find<Renderer>("ParlourSign").material;
		float offset = sign.mainTextureOffset.x, y = Camera.main.transform.position.y;
		Player.Wait(1);
		// The sign's texture offset moves 0.25 per second, wrapping at 1.
		Assert.Equal((offset + 0.25f) % 1, sign.mainTextureOffset.x, 3);
		Assert.NotEqual(y, Camera.main.transform.position.y);
		Player.Wait(3);
		Assert.False(Game.Find<Transform>("WelcomeBanner").gameObject.active);

		var ball = Obj("Ball");
		ball.transform.position = Game.Find<Transform>("BaseballBoothBackstop").position;
		ball.AddComponent<Rigidbody>().isKinematic = true;
		ball.AddComponent<SphereCollider>();
		Player.Wait(0.1f);
		Assert.Contains(Host.All<AudioSource>(), a => a.isPlaying && a.clip.name == "BackstopThud");

		var pitch = (GameObject)UnityEngine.Object.Instantiate(Game.Find<ParlourGameBaseball>("BaseballBooth").BallSpawner.Prefab, new Vector3(0, 5, 10), Quaternion.identity);
		Host.Step();
		// The blob shadow keeps the ball's x and z and sits at height 0.1.
		Assert.Equal(new Vector3(0, 0.1f, 10), pitch.transform.FindChild("BlobShadow").position);
	}

	[Fact]
	public void BoothPiecesPauseWithTheBoothAndAResetPutsThemBack()
	{
		Game.Start();
		var booth = Game.Find<ParlourGame>("BaseballBooth");
		Transform pin = Game.Find<Transform>("BaseballBoothPinwheel"), fan = Game.Find<Transform>("BaseballBoothFan");
		var chase = Game.Find<Animation>("BaseballBoothMarquee")["MarqueeChase"];
		float time = chase.time;
		Player.Wait(1);
		// Before ResumeGame the booth is paused, so neither piece turns and the marquee animation
		// stands still.
		Assert.Equal(Quaternion.identity, pin.rotation);
		Assert.Equal(Quaternion.identity, fan.rotation);
		Assert.Equal(time, chase.time);

		booth.ResumeGame();
		Player.Wait(1);
		Assert.Equal(45, pin.eulerAngles.z, 1);
		// One second of play turns the pinwheel to 45° about z and the fan to 350°, 10° backwards,
		// about y.
		Assert.Equal(350, fan.eulerAngles.y, 1);
		Assert.Equal(time + 1, chase.time, 2);

		booth.ResetGame();
		Assert.Equal(Quaternion.identity, pin.rotation);
		Host.Step();
		Assert.Equal(340.2f, fan.eulerAngles.y, 1);

		// A piece set turned spins about its own forward axis, which stays put.
		var turned = Obj("Turned");
		turned.transform.rotation = Quaternion.Euler(0, 90, 0);
		turned.AddComponent<Spin>()._spinning = true;
		Player.Wait(1);
		Assert.Equal(1, turned.transform.forward.x, 3);
	}

	[Fact]
	public void HelpersAsLibraryCalls()
	{
		Game.Boot();
		var gui = Obj("Fade").AddComponent<GUITexture>();
		var fade = gui.gameObject.AddComponent<FadeGuiInOut>();
		fade.FadeInGUI();
		Player.Wait(0.6f);
		Assert.Equal(1, gui.color.a);
		fade.FadeOutGUI();
		Player.Wait(1.1f);
		Assert.Equal(0, gui.color.a);

		var quad = QuadMesh.GetQuadMeshSingleSided();
		Assert.Same(quad, QuadMesh.GetQuadMeshSingleSided());
		Assert.Equal(new[] { 4, 6 }, new[] { quad.vertices.Length, quad.triangles.Length });

		// HermiteValue follows 3t² − 2t³, so 0.25 gives 0.1875 − 0.03125 = 0.15625.
		Assert.Equal(new[] { 0, 0.15625f, 0.5f, 1 }, new[] { 0, 0.25f, 0.5f, 1 }.Select(MathHelper.HermiteValue));

		Transform root = Obj("Root").transform, a = Obj("A", root).transform;
		Obj("B", a);
		Obj("C", root);
		Assert.Equal(3, root.CountDecendants());
		// Descendants are listed depth first: A, then its child B, then C.
		Assert.Equal("A B C", string.Join(" ", root.GetAllChildren().Select(t => t.name)));
		Assert.Same(a.FindChild("B"), UnityHelper.FindTransform(root, "B"));
		Assert.Null(UnityHelper.FindTransform(root, "D"));
		Assert.True(UnityHelper.IsTouchPlatform());

		GLDebug.Print("printed");
		Assert.Contains("printed", Game.Log.ToString());
	}

	[Fact]
	public void PrefabPoolReusesTheOldestLiveObject()
	{
		Game.Boot();
		var pool = new PrefabPool();
		pool.Create(Host.MakeAsset(new GameObject("Pooled")), 2, null);
		GameObject a = pool.GetObject(), b = pool.GetObject();
		Assert.NotSame(a, b);
		Assert.True(a.active && pool.IsObjectAlive(a));
		// Both objects of the size-2 pool are live, so the oldest, a, is handed out again.
		Assert.Same(a, pool.GetObject());
		pool.ReleaseObject(b);
		Assert.False(b.active);
		Assert.True(pool.IsObjectDead(b));
		// The released b is reused before any live object. After that a, now the older live one,
		// comes next.
		Assert.Same(b, pool.GetObject());
		Assert.Same(a, pool.GetObject());
	}

	[Fact]
	public void DebugAids()
	{
		Game.Boot();
		Player.Start(debug: true);
		Player.Wait(1.5f);
		Assert.NotNull(Game.Find<DebugGUITexture>("GuiCamera2").GetComponent<Camera>());
		Player.Key("Menu");
		// In debug mode the Menu key halves the fixed time step, and a second press restores 0.02.
		Assert.Equal(0.01f, Time.fixedDeltaTime);
		Player.Key("Menu");
		Assert.Equal(0.02f, Time.fixedDeltaTime);
		Assert.Contains("DebugStuff", Game.Log.ToString());
		Assert.DoesNotContain("Exception", Game.Log.ToString());
	}
}
