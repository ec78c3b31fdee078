/*
 * Hits balls that enter the bat's trigger. Only a non-kinematic rigidbody on a layer in Layer is
 * hit, and at most once per 0.1 seconds. The ball's velocity is cleared, then it gets an impulse
 * of 380 times the batter's swing power, along the bat's forward axis while swinging or away from
 * the bat's center otherwise, with the vertical part cut to 70%.
 */
using UnityEngine;

public class CricketBatTrigger : GameBehaviour {
	
	const float PowerOfHit = 380f;

	public LayerMask Layer;

	Vector3 _lastColNormal = Vector3.zero;
	Vector3 _lastColPosition = Vector3.zero;
	
	float _nextPossibleCollisionTime = 0;

	override public void OnTriggerStart(Collider other) {
		// Builds the layer's bit for the mask test; for example, layer 8 gives 256.
		int collisionCheck = 0x1 << other.gameObject.layer;
		if ((Layer.value & collisionCheck) == 0) {
			return;
		}

		Rigidbody body = other.rigidbody;
		if (body == null) {
			return;
		}

		// A kinematic ball, such as one still held before being bowled, is skipped.
		if (body.isKinematic) {
			return;
		}


		if (Time.time < _nextPossibleCollisionTime) {
			return;
		}

		// Sets the 0.1-second window so that overlapping trigger events from one contact do not
		// hit the ball twice.
		_nextPossibleCollisionTime = Time.time + 0.1f;

		// clear it's velocity out so it gets pushed all the way
		body.velocity = Vector3.zero;
		body.angularVelocity = Vector3.zero;


		_lastColNormal = transform.forward;
		_lastColPosition = other.transform.position;

		BatterBase batter = GameSettings.CurrentGame.GetBatter();
		if (!batter.IsSwinging()) {
			// add a normal into it
			_lastColNormal = (other.transform.position - transform.position).normalized;
		}

		float batSpeed = GameSettings.CurrentGame.GetBatter().GetSwingPower();


		Vector3 finalForce = _lastColNormal * PowerOfHit * batSpeed;
		finalForce.y *= 0.7f;
		// Override it a little for y
		other.rigidbody.AddForce(finalForce, ForceMode.Impulse);
		

		PlaySound(CKSoundList.Instance.OnHitBall);
	} 
}
