using UnityEngine;

/// <summary>
/// The booths' dressing and the parlour's decorations, and the debug aids.
/// </summary>
static class Dressing
{
	public static void Build(bool debug, ParlourGame baseball, ParlourGame cricket)
	{
		var parlour = baseball.transform.parent;
		System.Func<string, Transform, Vector3, Vector3, GameObject> piece = (name, parent, position, size) => Kit.Box(name, parent, position, size, collider: false);

		// The clock over the parlour, H MM SS on six barrels.
		var clock = Kit.Barrels("WorldClock", parlour, new Vector3(100, 15, 10), 6, "ClockBarrel");
		clock.IsClock = true;
		clock.gameObject.AddComponent<WorldClock>();

		// Pieces of each booth: they pause with it and a reset puts them back.
		foreach (var booth in new[] { baseball.transform, cricket.transform })
		{
			// A set speed, so the seeded Random the booths draw from stays as it was.
			var spin = piece(booth.name + "Pinwheel", booth, new Vector3(-6, 8, 5), Vector3.one).AddComponent<Spin>();
			spin._spinning = true;
			spin.RandomSpeed = false;
			spin.Speed = 45;
			piece(booth.name + "Fan", booth, new Vector3(6, 8, 5), Vector3.one).AddComponent<RotateLeftRight>();
			var lights = piece(booth.name + "Marquee", booth, new Vector3(0, 10, 5), new Vector3(10, 1, 1));
			Kit.Anim(lights, "MarqueeChase", 2, loop: true).Play();
			lights.AddComponent<LoopingAnimation>();
			// Behind the batter, where the balls that pass it fly.
			Kit.Box(booth.name + "Backstop", booth, new Vector3(0, 2, -7), new Vector3(8, 6, 1)).AddComponent<PlaySoundOnCollision>().SoundClip = Kit.Clip("BackstopThud", 0.5f);
		}

		// The baseball's shadow on the field, which lies on a layer of its own.
		var field = Kit.Box("Field", baseball.transform, new Vector3(0, -0.05f, 20), new Vector3(60, 0.1f, 40));
		field.layer = 9;
		var shadow = piece("BlobShadow", ((ParlourGameBaseball)baseball).BallSpawner.Prefab.transform, Vector3.zero, Vector3.one).AddComponent<BlobShadowTest>();
		shadow.Layer = 1 << 9;

		// The parlour's sign and decorations.
		var sign = piece("ParlourSign", parlour, new Vector3(100, 20, 10), new Vector3(20, 4, 1));
		sign.AddComponent<AnimatedUV>().TilesX = 4;
		piece("SignStripes", Kit.Obj("SignFrame", sign.transform).transform, Vector3.zero, Vector3.one).AddComponent<ScaleWithUVs>();
		piece("SignGlass", parlour, new Vector3(100, 20, 9), new Vector3(20, 4, 1)).AddComponent<SetMaterialRenderQueue>().RenderQueue = SetMaterialRenderQueue.RenderQueueLayer.Transparent1;
		piece("Lamp", parlour, new Vector3(100, 5, 10), Vector3.one).AddComponent<SetWorldTransform>().WorldPosition = new Vector3(100, 25, 10);
		piece("WelcomeBanner", parlour, new Vector3(100, 5, -20), new Vector3(10, 2, 1)).AddComponent<DisableInSeconds>().Seconds = 5;

		// The backdrop, fitted to its own orthographic camera.
		var backdropCamera = Kit.Cam("BackdropCamera", null, new Vector3(0, -100, -10), new Vector3(0, -100, 0));
		backdropCamera.orthographic = true;
		piece("Backdrop", null, new Vector3(0, -100, 0), Vector3.one).AddComponent<StretchQuadToFit>().Camera = backdropCamera;

		if (!debug) return;
		Kit.Add<DebugStuff>("DebugStuff");
	}
}
