/*
 * When a ball enters the wicket trigger, destroys the ball object and reports the wicket to the
 * cricket game; outside cricket it logs an error and does nothing.
 */
using UnityEngine;

public class CKWicket : GameBehaviour {

	override public void OnTriggerStart(Collider other) {
		if (other.gameObject.GetComponentInChildren<BBBall>() == null) {
			return;
		}

		ParlourGameCricket game = GameSettings.CurrentGame as ParlourGameCricket;
		if (game == null) {
			Debug.LogError("Not in Cricket");
			return;
		}

		// Clean up the ball
		Destroy(other.gameObject);
		game.OnWicketHit();
	}
}
