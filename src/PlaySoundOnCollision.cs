/*
 * Plays the assigned clip at low priority when a collision starts, at most once per half second of
 * game time.
 */
using UnityEngine;

public class PlaySoundOnCollision : GameBehaviour
{
	public AudioClip SoundClip;

	private float _lastPlayTime;

	public override void OnCollisionStart(Collision col)
	{
		const float delaySoundTime = 0.5f;
			
		if (Time.time - _lastPlayTime < delaySoundTime)
			return;
		
		_lastPlayTime = Time.time;
		
		PlaySound(SoundClip, SoundPriority.Low);
	}
}
