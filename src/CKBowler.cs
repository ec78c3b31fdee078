/*
 * Animates a bowler arm through a state machine that runs from fixed updates. StartBowl begins a
 * wind-up that rotates the arm back 45 degrees, then a bowling swing of 135 degrees that asks
 * BallSpawner to throw once the swing passes ThrowPercent. After the swing, a timer waits
 * WaitToReturnTime before the arm eases back to the rotation recorded at activation, and entering
 * ready spawns the next ball. Every state change goes through ChangeState, which ignores a switch
 * to the current state.
 */
using UnityEngine;

public class CKBowler : GameBehaviour {


	public GameObject Body;
	public GameObject RotatingBody;

	

	public float ReturnSpeed = 1f;

	public float ThrowPercent = 0.1f;
	public float WaitToReturnTime = 1.5f;

	/// <summary>
	/// Swing length in degrees and swing speed in degrees per second, so a full swing lasts 135 /
	/// 600 = 0.225 seconds.
	/// </summary>
	const float BowlRotationDegrees = 135f;
	const float BowlSpeed = 600f;


	
	public CKThrower BallSpawner;
	
	
	/// <summary>
	/// Fraction of the bowling swing done, from 0 to 1; while returning it counts down from 1 and
	/// drives the lerp back.
	/// </summary>
	float _bowlPercent = 0f;

	Quaternion _initialBowlerRotation;
	Quaternion _finalBowlerRotation;

	/// <summary>
	/// Stays NullState until activation, so fixed updates do nothing before then or after a reset.
	/// </summary>
	CricketBowlerState _state = CricketBowlerState.NullState;
	float _pullbackPercent = 0;

	bool _hasThrown = false;

	float _timeStartReturnToReady;

	public override void OnParlourGameActivated() {
		_initialBowlerRotation = RotatingBody.transform.localRotation;


		ChangeState(CricketBowlerState.ReadyToBowl);
	}

	override public void OnParlourGameReset() {
		_state = CricketBowlerState.NullState;
		_bowlPercent = 0;
		_pullbackPercent = 0;
		RotatingBody.transform.localRotation = _initialBowlerRotation;

	}

	override public void OnFixedUpdate() {
		switch (_state) {
		case CricketBowlerState.Bowling:
			StateBowling();
			break;
		case CricketBowlerState.ReturningToReady:
			ReturningToReady();
			break;
		case CricketBowlerState.PreparingToThrow:
			DoStatePreparingToThrow();
			break;
		}
	}
	void DoStatePreparingToThrow() {
		// Wind-up moves 100 degrees per second over 45 degrees; with a step of 0.02 s that is 2
		// degrees, about 0.044 of the wind-up. On the step that passes 1, the rotation is cut to
		// what was left, so the arm stops at exactly 45 degrees before bowling starts.
		float prevPullback = _pullbackPercent;
		const float pullbackSpeed = 100.0f;
		float distMovedThisFrame = Time.deltaTime * pullbackSpeed;
		const float totalPullbackLength = 45.0f;
		_pullbackPercent += distMovedThisFrame / totalPullbackLength;
		if (_pullbackPercent >= 1f) {
			_pullbackPercent = 0f;
			distMovedThisFrame = (1f - prevPullback) * totalPullbackLength;
			ChangeState(CricketBowlerState.Bowling);
		}
		
		Vector3 swingUpAxis = RotatingBody.transform.right;
		RotatingBody.transform.RotateAround(RotatingBody.transform.position, swingUpAxis, -distMovedThisFrame);
		
	}
	void StartReturnToReady() {
		// The timer can fire after a reset or another state change, so it only starts the return
		// while the bowl is still completed.
		if (_state == CricketBowlerState.BowlCompleted) {
			ChangeState(CricketBowlerState.ReturningToReady);
		}
	}

	void StateBowling() {
		float prevPercent = _bowlPercent;

		// With ThrowPercent 0.1 the ball is released after 13.5 of the 135 degrees.
		float distMovedThisFrame = Time.deltaTime * BowlSpeed;

		_bowlPercent += distMovedThisFrame / BowlRotationDegrees;

		// Check to release as it strikes
		if (_bowlPercent >= ThrowPercent && !_hasThrown) {
			// _hasThrown is cleared only on entering ReadyToBowl, so each spawned ball is thrown
			// at most once.
			_hasThrown = true;
			Throw();
		}

		if (_bowlPercent >= 1f) {
			_bowlPercent = 0f;
			// As in the wind-up, the last step is trimmed so the swing ends at exactly 135
			// degrees.
			distMovedThisFrame = (1f - prevPercent) * BowlRotationDegrees;
			ChangeState(CricketBowlerState.BowlCompleted);
		}

		// The axis is the negation of the wind-up axis with the same negative angle, so the arm
		// turns the opposite way to its wind-up.
		Vector3 swingDownAxis = -RotatingBody.transform.right;
		RotatingBody.transform.RotateAround(RotatingBody.transform.position, swingDownAxis, -distMovedThisFrame);
	}


	void ReturningToReady() {
		// The factor 1 - _bowlPercent runs from 0 to 1, moving from the rotation at the end of the
		// swing to the rest rotation; at ReturnSpeed 1 this takes about one second. Lerp clamps
		// the factor, so the last step lands exactly on the rest rotation.
		RotatingBody.transform.localRotation = Quaternion.Lerp(_finalBowlerRotation, _initialBowlerRotation, 1.0f - _bowlPercent);

		if (_bowlPercent <= 0) {
			_bowlPercent = 0;
			ChangeState(CricketBowlerState.ReadyToBowl);
			return;
		}

		_bowlPercent -= Time.deltaTime * ReturnSpeed;
	}

	public void StopSwing() {
		ChangeState(CricketBowlerState.BowlCompleted);
	}

	void Throw() {
		BallSpawner.MSG_Throw();
	}

	public enum CricketBowlerState {
		NullState,
		ReadyToBowl,
		Bowling,
		BowlCompleted,
		ReturningToReady,
		PreparingToThrow
	}

	void ChangeState(CricketBowlerState newState) {
		// NullState has no case below, so a change to it does nothing at all.
		if (_state == newState) {
			Debug.LogWarning("Trying to switch to a state that we are already in: " + newState);
			return;
		}

		switch (newState) {
		case CricketBowlerState.ReadyToBowl:
			EnterStateReadyToBowl();
			break;
		case CricketBowlerState.Bowling:
			EnterStateBowling();
			break;
		case CricketBowlerState.BowlCompleted:
			EnterStateBowlCompleted();
			break;
		case CricketBowlerState.ReturningToReady:
			EnterStateReturningToReady();
			break;
		case CricketBowlerState.PreparingToThrow:
			EnterStatePreparingToThrow();
			break;
		}
	}

	void EnterStateReadyToBowl() {
		// Each return to ready spawns a new ball for the next delivery.
		BallSpawner.MSG_Spawn();
		_hasThrown = false;

		_state = CricketBowlerState.ReadyToBowl;
	}


	void EnterStatePreparingToThrow() {
		PlaySound(CKSoundList.Instance.BowlWindUp);
		_state = CricketBowlerState.PreparingToThrow;
	}


	void EnterStateBowling() {
		PlaySound(CKSoundList.Instance.BowlThrow);
		_state = CricketBowlerState.Bowling;
	}

	void EnterStateBowlCompleted() {
		// Schedules StartReturnToReady through a timer using WaitToReturnTime.
		GLTimer.CreateTimer(gameObject, StartReturnToReady, WaitToReturnTime, false, 1f);
		_state = CricketBowlerState.BowlCompleted;
	}

	void EnterStateReturningToReady() {
		// Records the current arm rotation as the lerp's starting point and starts the countdown
		// from a full swing.
		_bowlPercent = 1f;
		_finalBowlerRotation = RotatingBody.transform.localRotation;
		_state = CricketBowlerState.ReturningToReady;
	}

	/// <summary>
	/// Does not check the current state, so any state other than PreparingToThrow moves straight
	/// into a wind-up.
	/// </summary>
	public void StartBowl() {
		ChangeState(CricketBowlerState.PreparingToThrow);
	}

}
