/*
 * Freezes the object's default animation clip on pause by setting its state's speed to 0, and
 * restores the speed captured at awake on resume.
 */
using UnityEngine;

public class LoopingAnimation : GameBehaviour
{
    AnimationClip _animClip;
    AnimationState _animState;
    float _animSpeed;

    protected override void OnAwake()
    {
        base.OnAwake();

        _animClip = animation.clip;
        _animState = animation[_animClip.name];
        _animSpeed = _animState.speed;
    }

    public override void OnPause()
    {
        _animState.speed = 0;
    }

    public override void OnResume()
    {
        _animState.speed = _animSpeed;
    }
}
