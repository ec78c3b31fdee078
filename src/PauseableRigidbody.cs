/*
 * Freezes a rigidbody on pause and restores its motion on resume. The velocities are saved and the
 * body is made kinematic, then the state is handed back.
 */
using UnityEngine;

public class PauseableRigidbody : GameBehaviour
{
    private Rigidbody _rigidbody;
    private Vector3 _storedVelocity;
    private Vector3 _storedAngularVelocity;
    private bool _wasKinematic;
    private bool _paused;

    protected override void OnAwake()
    {
        _rigidbody = GetComponent<Rigidbody>();
    }

    public override void OnPause()
    {
        if (_rigidbody == null)
        {
            return;
        }

        // The kinematic flag from before the pause decides on resume whether there is saved motion
        // to restore.
        _wasKinematic = _rigidbody.isKinematic;
        if (!_rigidbody.isKinematic)
        {
            _storedVelocity = _rigidbody.velocity;
            _storedAngularVelocity = _rigidbody.angularVelocity;

            _rigidbody.isKinematic = true;
        }
    }

    public override void OnResume()
    {
        if (_rigidbody == null)
        {
            return;
        }

        // A body that was already kinematic was never changed during pause, so nothing is
        // restored.
        if (_wasKinematic)
        {
            return;
        }

        _rigidbody.isKinematic = false;
        _rigidbody.velocity = _storedVelocity;
        _rigidbody.angularVelocity = _storedAngularVelocity;

        // WakeUp makes the physics engine simulate the body again straight away with the restored
        // velocities.
        _rigidbody.WakeUp();
    }
}
