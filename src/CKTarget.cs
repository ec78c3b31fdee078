/*
 * Drives a spinning target that reacts to balls. While open, a collision from a ball moving fast
 * enough closes it, reports the hit to the cricket game and spins it. Targets valued at or below
 * OutCaught spin at a fixed speed and then reopen, while others spin at a speed taken from the
 * ball and then deactivate. Activating or deactivating through the base class turns the body back
 * to its rest rotation over about a second and sets IsOpen to match.
 */
using UnityEngine;
using System.Collections;

public class CKTarget : TargetActivateBase {


	/// <summary>
	/// Compared with the squared velocity, so the ball must move faster than 10 units per second.
	/// </summary>
	const float MinimumBallSpeedSquared = 100.0f;
	const float MinSpinSpeed = 2.0f;
	const float MaxSpinSpeed = 10.0f;



	public bool IsOpen = false;

	public CKTargetValue TargetValue = CKTargetValue.OutCaught;

	public GameObject SpinningBody;

	public int AppearRoundMin = 0;
	public int AppearRoundMax = 999;


	Quaternion _spinningBodyInitialLocalRotation;

	override protected void OnAwake() {
		base.OnAwake();

		// Without a separate spinning part, the target's own object is the one that spins.
		if (SpinningBody == null) {
			SpinningBody = gameObject;
		}

		IsOpen = false;
		
		_spinningBodyInitialLocalRotation = SpinningBody.transform.localRotation;
	}

	override public void OnCollisionStart(Collision other) {
		if (!IsOpen) {
			return;
		}

		ParlourGameCricket game = GameSettings.CurrentGame as ParlourGameCricket;
		if (game == null) {
			Debug.LogError("Not in Cricket");
			return;
		}

		// Hits while a round is advancing are ignored, and the target stays open.
		if (game.AdvancingRound) {
			return;
		}

		if (other.gameObject.GetComponentInChildren<BBBall>() == null) {
			return;
		}

		if (other.rigidbody.velocity.sqrMagnitude < MinimumBallSpeedSquared) {
			return;
		}

		// Closing before reporting means further contacts during the spin are ignored.
		IsOpen = false;
		game.OnHitTarget(other.gameObject, this);

		if (TargetValue <= CKTargetValue.OutCaught) {
			SpinAndStayActive();
		} else {
			// For example, a ball at 40 units per second gives speed 4, which gives a single turn;
			// the side the ball came from sets the turn direction.
			float spinSpeed = other.rigidbody.velocity.magnitude * 0.1f;

		bool reverseDirection = (other.transform.position.x < SpinningBody.transform.position.x);

		SpinAndDeactivate(spinSpeed, reverseDirection);
		}
	}

	void SpinAndStayActive() {
		StartCoroutine(DoSpin(8f, false, false));
	}

	void SpinAndDeactivate(float spinSpeed, bool reverseDirection) {
		StartCoroutine(DoSpin(spinSpeed, reverseDirection, true));
	}

	IEnumerator DoSpin(float spinSpeed, bool reverseDirection, bool deactivateAtEnd) {
		// Speed in radians per second is clamped to 2 to 10 and decays by 1 per second, but not
		// below 2; a speed under 5 makes one full turn, otherwise two, and accum counts the
		// radians turned.
		spinSpeed = Mathf.Clamp(	spinSpeed, MinSpinSpeed, MaxSpinSpeed);

		int numberOfSpins = spinSpeed < 5f ? 1 : 2;

		float accum = 0f;

		while (numberOfSpins > 0) {
			spinSpeed -= Time.deltaTime * 1f;
			spinSpeed = Mathf.Max(	spinSpeed, MinSpinSpeed);

			float spinAmount = Time.deltaTime * spinSpeed;
			accum += spinAmount;
			if (accum > Mathf.PI * 2f) {
				accum -= (Mathf.PI * 2f);
				--numberOfSpins;
				if (numberOfSpins == 0) {
					spinAmount -= (accum - (Mathf.PI * 2f));
				}
			}


			if (reverseDirection) {
				// The two-argument RotateAround takes its angle in radians, which matches accum's
				// 2π per turn.
				SpinningBody.transform.RotateAround(SpinningBody.transform.up, -spinAmount);
			} else {
				SpinningBody.transform.RotateAround(SpinningBody.transform.up, spinAmount);
			}

			yield return null;
		}

		// Snaps back to the rest rotation, then either deactivates or reopens the target for
		// further hits.
		SpinningBody.transform.localRotation = _spinningBodyInitialLocalRotation;
		if (deactivateAtEnd) {
			DeactivateTarget();
		} else {
			IsOpen = true;
		}
	}


	override protected void OnStartActivating(bool activating) {
		SpinToStart();
		// Runs for both activation and deactivation, so the body resets either way and IsOpen
		// follows the flag.
		IsOpen = activating;
	}




	void SpinToStart() {
		StartCoroutine(DoSpinToStart());
	}

	IEnumerator DoSpinToStart() {
		// Percent grows by the frame time, so the lerp from the rotation captured here back to
		// rest takes about one second.
		float percent = 0f;
		
		Quaternion myRotation = SpinningBody.transform.localRotation;
		
		while(percent < 1f) {
			percent += Time.deltaTime;
			SpinningBody.transform.localRotation = Quaternion.Lerp(myRotation, _spinningBodyInitialLocalRotation, percent);
			yield return null;
		}
	}
}
