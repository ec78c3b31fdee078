using System.Collections;
using UnityEngine;

/// <summary>
/// Raises and lowers MovingBody between its authored spot and that spot plus TravelVec. A static
/// target ignores all of this.
/// </summary>
public class TargetActivateBase : GameBehaviour
{
    const float Speed = 20;

    #region Data Members
    
    public bool IsStaticTarget;
    public Vector3 TravelVec = new Vector3(0, -20, 0);
    public GameObject MovingBody;

    Transform _movingBodyTransform;
    bool _targetIsActive;
    Vector3 _offPosition;
    Vector3 _onPosition;
    Quaternion _initialRotation;

    #endregion
    #region Methods

    public bool TargetIsActive
    {
        get { return _targetIsActive; }
    }

    protected override void OnAwake()
    {
        // A static target returns before any positions are cached, and every later method returns
        // early for it too.
        if (IsStaticTarget) return;

        if (MovingBody == null)
        {
            Debug.LogError("MovingBody is null");
            return;
        }

        _movingBodyTransform = MovingBody.transform;
        _initialRotation = transform.rotation;
        _onPosition = MovingBody.transform.position;
        _offPosition = _onPosition + TravelVec;
        // Targets start lowered at the off position.
        MovingBody.transform.position = _offPosition;
    }

    public void ActivateTarget()
    {
        if (_targetIsActive) return;
        if (IsStaticTarget) return;

        transform.rotation = _initialRotation;
        _targetIsActive = true;

        // Any earlier move is stopped first, so two moves never fight. A reversal starts from the
        // current spot.
        StopAllCoroutines();
        StartCoroutine(MoveToTarget());

        OnStartActivating(true);
    }

    protected virtual void OnStartActivating(bool activating) { }

    public void DeactivateTarget()
    {
        if (!_targetIsActive) return;
        if (IsStaticTarget) return;

        transform.rotation = _initialRotation;
        _targetIsActive = false;

        StopAllCoroutines();
        StartCoroutine(MoveToTarget());

        OnStartActivating(false);
    }

    public void SetTargetActive(bool targetActive)
    {
        if (IsStaticTarget) return;

        _targetIsActive = targetActive;
        // Places the target at once with no motion. This needs MovingBody, which a missing body
        // would break.
        MovingBody.transform.position = _targetIsActive ? _onPosition : _offPosition;
        StopAllCoroutines();
    }

    public override void OnParlourGameReset()
    {
        if (IsStaticTarget) return;

        SetTargetActive(false);
    }

    IEnumerator MoveToTarget()
    {
        // Get the position we want to move towards
        Vector3 targetPos = _targetIsActive ? _onPosition : _offPosition;

        // Moves at a fixed 20 units per second and waits each frame while paused, so a paused game
        // freezes the target in place.
        while (true)
        {
            // Pause if game paused
            while(Paused)
            {
                yield return null;
            }

            // Generate the move vector
            Vector3 moveStep = targetPos - _movingBodyTransform.position;

            // Get the distance
            float dist = moveStep.magnitude;

            // Normalize
            moveStep.Normalize();

            // Multiply by time to get the distance we should move this frame
            moveStep *= Time.deltaTime;

            // Multiply by the speed we should be moving
            moveStep *= Speed;
            
            // Check if we are going to overshoot, if so, we are done moving
            if (dist <= moveStep.magnitude)
            {
                // Set to target pos, and break out of the loop
                _movingBodyTransform.position = targetPos;
                break;
            }

            // Get to here, so we are able to move
            // Add the moveStep to position
            _movingBodyTransform.position += moveStep;

            yield return null;

        }
    }

    #endregion
}
