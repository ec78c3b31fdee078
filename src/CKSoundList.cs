/*
 * Holds the cricket audio clips set in the editor and exposes the most recently awoken instance
 * through a static accessor, which is null until OnAwake runs.
 */
using UnityEngine;

public class CKSoundList : GameBehaviour {

	static CKSoundList _instance = null;

	public AudioClip OnOut;
	public AudioClip Howzat;
	public AudioClip OnHitBall;
	public AudioClip OnHitTarget;
	public AudioClip HitASix;
	public AudioClip GameOver;

	public AudioClip BowlWindUp;
	public AudioClip BowlThrow;

	public static CKSoundList Instance {
		get {
			return _instance;
		}
	}

	override protected void OnAwake() {
		_instance = this;
	}
}
