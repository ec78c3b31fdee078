/*
 * Scene-held list of baseball audio clips reached through the static Instance. Instance is set by
 * whichever component last ran OnAwake and stays null until then, so callers such as the hit areas
 * need it awake before they play sounds.
 */
using UnityEngine;

public class BaseballSoundList : GameBehaviour
{
    private static BaseballSoundList _instance;

    public static BaseballSoundList Instance
    {
        get { return _instance; }
    }

    public AudioClip OnOut;
    public AudioClip OnHitBall;
    public AudioClip OnHitTarget;
    public AudioClip OnStrike;
    public AudioClip BallSpawn;
    public AudioClip RunScored;
    public AudioClip Strike3;
    public AudioClip ButtonPress;
    public AudioClip ButtonRelease;
    public AudioClip GameOver;
    public AudioClip PlayBall;
    public AudioClip HomeRunStinger;

    public AudioClip ExtraInningEnabled;

    protected override void OnAwake()
    {
        _instance = this;
    }

}
