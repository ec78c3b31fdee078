/*
 * Rotates an object about its local Z axis while _spinning is set. The transform, speed and
 * spinning flag are recorded at awake and put back when a parlour game resets.
 */
using UnityEngine;

public class Spin : GameBehaviour
{
    private const float SpeedMin = 20;
    private const float SpeedMax = 50;
    public bool _spinning;
    public bool RandomSpeed = true;
    public float Speed;

    private Vector3 _savedPosition;
    private Quaternion _savedRotation;
    private bool _savedSpinning;
    private float _savedSpeed;

    protected override void OnAwake()
    {
        if (RandomSpeed)
        {
            // The speed is picked once per object, from 20 to 50 degrees per second.
            Speed = Random.Range(SpeedMin, SpeedMax);
        }
        // The state is saved after the speed is picked, so a reset brings back the same random
        // speed.
        SaveState();
    }

    public override void OnParlourGameReset()
    {
        LoadState();
    }

    private void SaveState()
    {
        _savedPosition = transform.position;
        _savedRotation = transform.rotation;
        _savedSpeed = Speed;
        _savedSpinning = _spinning;
    }

    private void LoadState()
    {
        transform.position = _savedPosition;
        transform.rotation = _savedRotation;
        Speed = _savedSpeed;
        _spinning = _savedSpinning;
    }

    public override void OnFixedUpdate()
    {
        if (_spinning)
        {
            // In a fixed update Time.deltaTime returns the fixed step. Example: 30 degrees per
            // second with a 0.02 step turns the object 0.6 degrees per step.
            transform.Rotate(Vector3.forward, Speed*Time.deltaTime);
        }
    }
}
