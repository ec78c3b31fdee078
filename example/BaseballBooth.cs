using UnityEngine;

/// <summary>
/// The baseball booth. The plate is at the booth's origin with the batter on its right, the mound
/// up the field (+z) pitching at it, the hit areas over the plate and the strike zone behind it.
/// A hit ball flies up the field to a wall of run triggers banded by height, or falls short on
/// the ground, where the fielders catch it.
/// </summary>
static class BaseballBooth
{
	public static ParlourGameBaseball Build(Transform parlour, Vector3 origin)
	{
		var game = Kit.Booth<ParlourGameBaseball, BaseballSoundList>("BaseballBooth", parlour, origin);
		var booth = game.transform;

		// The knob faces the player: it turns about its up axis.
		var knob = Kit.Box("Knob", booth, new Vector3(2.5f, 1.5f, -5), new Vector3(1.5f, 0.3f, 1.5f)).AddComponent<ControlKnob>();
		knob.transform.rotation = Quaternion.Euler(-90, 0, 0);
		var batter = Kit.Add<BatterBase>("Batter", booth, new Vector3(1.2f, 1, 0));
		batter.Control = knob;
		// At rest the bat points back at the player, clear of the hit areas; a swing turns it across the plate.
		batter.Bat = Kit.Box("Bat", batter.transform, new Vector3(0, 0, -1.5f), new Vector3(0.3f, 0.3f, 2.5f));
		batter.Bat.AddComponent<BBBat>();
		batter.Bat.AddComponent<Rigidbody>().isKinematic = true;

		var ball = Kit.Ball("Ball", 0.5f);
		game.BallSpawner = Kit.Add<PrefabSpawner>("BallSpawner", booth, new Vector3(0, 1.5f, 15));
		game.BallSpawner.Prefab = ball;
		game.BallSpawner.SpawnOnStart = false;
		game.BallSpawner.SpawnParent = Kit.Add<InstantiatedObjectsParent>("Balls", booth).gameObject;
		game.PitchTarget = Kit.Obj("PitchTarget", booth, new Vector3(0, 2.85f, 0)).transform;
		game.PitchForce = 25;

		// The ball meets the front area first: a bat that is already there late in its swing hits it down.
		HitArea("HitArea", booth, 0, false);
		HitArea("HitAreaFront", booth, 1, true);
		Trigger<RunTrigger>(booth, BaseHit.Strike, new Vector3(0, 1, -1.75f), new Vector3(1.5f, 2, 1.5f));
		Trigger<OutTrigger>(booth, BaseHit.Out, new Vector3(0, -1.5f, 20), new Vector3(60, 3, 36));
		Trigger<RunTrigger>(booth, BaseHit.Single, new Vector3(0, 4, 40), new Vector3(80, 8, 4));
		Trigger<RunTrigger>(booth, BaseHit.Double, new Vector3(0, 12, 40), new Vector3(80, 8, 4));
		Trigger<RunTrigger>(booth, BaseHit.Triple, new Vector3(0, 20, 40), new Vector3(80, 8, 4));
		Trigger<RunTrigger>(booth, BaseHit.HomeRun, new Vector3(0, 40, 40), new Vector3(80, 32, 4));
		Trigger<RunTrigger>(booth, BaseHit.ExtraInning, new Vector3(0, 20, 36), new Vector3(6, 6, 3));

		game.RunsBarrel = Kit.Barrels("RunsBarrel", booth, new Vector3(0, 8, 30), 3, "Barrel");

		game.BaseLights = new BaseLight[3];
		for (int i = 0; i < 3; i++)
		{
			var light = Kit.Obj("Base" + (i + 1), booth, new Vector3(6 * (1 - i), 0.2f, 8 + 6 * (i % 2)));
			light.AddComponent<MeshRenderer>();
			Kit.Obj("Light", light.transform).AddComponent<MeshRenderer>().sharedMaterial = Kit.Mat("BaseLight");
			game.BaseLights[i] = light.AddComponent<BaseLight>();
			game.BaseLights[i].OnMaterial = Kit.Mat("BaseOn");
			game.BaseLights[i].OffMaterial = Kit.Mat("BaseOff");
		}
		return game;
	}

	static void HitArea(string name, Transform booth, float z, bool canBeHitDown)
	{
		var area = Kit.Box(name, booth, new Vector3(0, 1, z), new Vector3(1.5f, 2, 1), true).AddComponent<BaseballHitArea>();
		area.HitDirection = new Vector3(0, 50, 100);
		area.CanBeHitDown = canBeHitDown;
	}

	static void Trigger<T>(Transform booth, BaseHit hit, Vector3 position, Vector3 size) where T : RunTrigger
	{
		Kit.Box(hit.ToString(), booth, position, size, true).AddComponent<T>().Hit = hit;
	}
}
