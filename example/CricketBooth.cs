using System;
using UnityEngine;

/// <summary>
/// The cricket booth, seen from behind the batter (+z runs toward the bowler): the bowler bowls
/// down x = 0 to the wicket behind the batter; the bat swings about the batter across that line
/// and sends the ball left, straight or right by timing, at targets on arcs around the batter.
/// </summary>
static class CricketBooth
{
	const int BallLayer = 8;

	public static ParlourGameCricket Build(Transform parlour, Vector3 origin)
	{
		var game = Kit.Booth<ParlourGameCricket, CKSoundList>("CricketBooth", parlour, origin);
		var booth = game.transform;

		// The bowler faces the batter; its arm winds back from straight up, then swings over and
		// lets the ball go a tenth of the way through.
		game.Bowler = Kit.Add<CKBowler>("Bowler", booth, new Vector3(0, 0, 20));
		game.Bowler.Body = Kit.Box("BowlerBody", game.Bowler.transform, new Vector3(0, 1.2f, 0), new Vector3(1, 2.4f, 0.6f));
		game.Bowler.RotatingBody = Kit.Obj("BowlerArm", game.Bowler.transform, new Vector3(0, 2.2f, 0));
		var thrower = game.Bowler.BallSpawner = Kit.Add<CKThrower>("BallSpawner", game.Bowler.RotatingBody.transform, new Vector3(0, 1.1f, 0));
		game.Bowler.transform.rotation = Quaternion.Euler(0, 180, 0);
		thrower.InstantiatedObjectParent = Kit.Add<InstantiatedObjectsParent>("Balls", booth).gameObject;
		thrower.MessageReceiver = game.gameObject;
		thrower.Prefab = Kit.Ball("CricketBall", 0.4f);
		thrower.Prefab.layer = BallLayer;
		thrower.Prefab.rigidbody.mass = BallMass;
		thrower.Prefab.AddComponent<CKBall>();
		thrower.ThrowForces = new[] { new Vector3(0, 3, -20) * BallMass };
		thrower.ThrowRandomness = new Vector3(0.2f, 0.2f, 0.5f) * BallMass;

		var wicket = Kit.Box("Wicket", booth, new Vector3(0, 0.75f, -2), new Vector3(0.8f, 1.5f, 0.3f), true);
		wicket.AddComponent<CKWicket>();

		// The bat rests behind the batter, off the ball's line, and a swing turns it across that line.
		var batter = Kit.Add<BatterBase>("Batter", booth, new Vector3(1.2f, 0, 1));
		batter.Bat = Kit.Box("Bat", batter.transform, new Vector3(0, 1.1f, -1.2f), new Vector3(2, 0.4f, 0.5f), true);
		batter.Bat.transform.localRotation = Quaternion.Euler(-20, -90, 0);
		batter.Bat.AddComponent<Rigidbody>().isKinematic = true;
		batter.Bat.AddComponent<CricketBatTrigger>().Layer = 1 << BallLayer;
		batter.Control = Slider(booth);

		Targets(game, booth);

		game.RunsBarrel = Kit.Barrels("RunsBarrel", booth, new Vector3(-6, 6, 18), 3, "BarrelDigits");
		game.OutsBarrel = Kit.Barrels("OutsBarrel", booth, new Vector3(6, 6, 18), 2, "BarrelDigits");
		return game;
	}

	const float BallMass = 8;

	/// <summary>A track across the foot of the screen, its knob sliding between two points.</summary>
	static ControlSlider Slider(Transform booth)
	{
		var slider = Kit.Add<ControlSlider>("Slider", booth, new Vector3(0, 0.6f, -3));
		slider.gameObject.AddComponent<BoxCollider>().size = new Vector3(10, 1.5f, 0.2f);
		slider.ControlPointsParent = Kit.Obj("SliderPoints", slider.transform);
		Kit.Obj("Point0", slider.ControlPointsParent.transform, new Vector3(-5, 0, 0));
		Kit.Obj("Point1", slider.ControlPointsParent.transform, new Vector3(5, 0, 0));
		slider.MoveableBody = Kit.Obj("SliderKnob", slider.transform);
		slider.MoveableBody.AddComponent<MeshRenderer>().sharedMaterial = Kit.Mat("SliderKnob");
		return slider;
	}

	/// <summary>
	/// Score boards on arcs in front of the batter, clear of the bowling line: sixes far and
	/// straight, fours, then twos that turn into sixes from round 2; fielders nearer from round 1;
	/// two fielders sweeping left and right.
	/// </summary>
	static void Targets(ParlourGameCricket game, Transform booth)
	{
		var targets = game.Targets = Kit.Add<CKTargetParent>("Targets", booth);
		Func<string, Transform> group = name => Kit.Obj(name, targets.transform).transform;
		targets.TargetTwoParent = group("Twos");
		targets.TargetFourParent = group("Fours");
		targets.TargetSixParent = group("Sixes");
		targets.TargetFielders = group("Fielders");
		var moving = group("MovingOuts");
		foreach (int side in new[] { -1, 1 })
		{
			Target(targets.TargetSixParent, CKTargetValue.Six, side * 8, 13);
			Target(targets.TargetFourParent, CKTargetValue.Four, side * 18, 9);
			Target(targets.TargetTwoParent, CKTargetValue.Two, side * 28, 9);
			Target(targets.TargetTwoParent, CKTargetValue.Two, side * 38, 9, 0, 1);
			Target(targets.TargetSixParent, CKTargetValue.Six, side * 38, 9, 2);
			Target(targets.TargetFielders, CKTargetValue.OutCaught, side * 23, 6, 1);
		}
		targets.MovingOuts = new CKTarget[2];
		for (int i = 0; i < 2; i++)
		{
			var pivot = Kit.Add<RotateLeftRight>("FielderSweep" + i, moving, new Vector3(i * 10 - 5, 0, 2));
			pivot.AngleMin = -25;
			pivot.AngleMax = 25;
			pivot.Speed = 20;
			targets.MovingOuts[i] = Target(pivot.transform, CKTargetValue.OutCaught, 0, 4);
			targets.MovingOuts[i].IsStaticTarget = true;
		}
	}

	/// <summary>A target at the given bearing (degrees, 0 straight at the bowler) and range from the batter, facing it.</summary>
	static CKTarget Target(Transform parent, CKTargetValue value, float bearing, float range, int roundMin = 0, int roundMax = 999)
	{
		var at = parent.position + Quaternion.Euler(0, bearing, 0) * new Vector3(0, 1.9f, range);
		var target = Kit.Add<CKTarget>(value + "Target", parent);
		target.transform.position = at;
		target.TargetValue = value;
		target.AppearRoundMin = roundMin;
		target.AppearRoundMax = roundMax;
		bool fielder = value == CKTargetValue.OutCaught;
		var board = Kit.Box(value + "Board", target.transform, Vector3.zero, fielder ? new Vector3(1.2f, 4.4f, 0.6f) : new Vector3(1.6f, 4.4f, 0.8f));
		board.AddComponent<CollisionRedirect>().TargetComponent = target;
		target.MovingBody = target.SpinningBody = board;
		// Turned once the board is on it, as a child keeps its world pose when parented.
		target.transform.LookAt(new Vector3(parent.position.x, at.y, parent.position.z));
		return target;
	}
}
