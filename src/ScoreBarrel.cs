/*
 * Turns one ten-digit barrel to show a digit. Setting Value sets a target angle of 36 degrees per
 * digit. Each fixed update moves the current angle toward it at Speed degrees per second, keeping
 * it between 0 and 360, and snaps when it is within one step. It turns forwards by default,
 * backwards when RunBackwards is set, or the shorter way when RunToClosest is set. SnapToValue
 * jumps straight to the target.
 */
using UnityEngine;

public class ScoreBarrel : GameBehaviour
{
    const int NumValuesOnBarrel = 10;
    /// <summary>
    /// Integer division, so 360/10 gives 36 before it becomes a float.
    /// </summary>
    const float DegreesPerValue = 360/NumValuesOnBarrel;
    const float DegreesInCircle = 360;

    #region Data Members

    int _lastValue;
    float _speed;
    float _currentAngle;
    float _desiredAngle;
    int _value; // Current value
    bool _updating;
    Transform _transform;

    #endregion

    #region Methods

    public int Value
    {
        get
        {
            return _value;
        }
        set
        {
            if (_value == value)
            {
                return;
            }
            _lastValue = _value;
            _value = value;
            // Example: a Value of 7 targets 252 degrees.
            _desiredAngle = _value * DegreesPerValue;
            _updating = true;
        }
    }

    public float Speed
    {
        get
        {
            return _speed;
        }
        set
        {
            _speed = value;
        }
    }

    public bool RunBackwards {get;set;}
    public bool RunToClosest { get; set; }
    
    protected override void OnAwake()
    {
        _transform = GetComponent<Transform>();
        UpdateRotation();
    }

    public override void OnFixedUpdate()
    {
        if (!_updating)
        {
            return;
        }

        float moveStep = Speed * Time.deltaTime;

        if (RunToClosest)
        {
            int diff = _lastValue - Value;
            // The short way round over 10 digits. Example: going from 2 to 9 gives diff -7, so it
            // runs backwards through 1 and 0. A tie of 5 either way runs forwards.
            bool shouldRunBackwards = (diff > 0 && diff < 5) || (diff < -5);
            if (shouldRunBackwards)
            {
                moveStep *= -1;
            }
        }
        else if(RunBackwards)
        {
            moveStep = -moveStep;
        }

        // Finishes once the plain difference is at most one step, so the last move does not
        // overshoot the target.
        if (Mathf.Abs(_currentAngle - _desiredAngle) <= Mathf.Abs(moveStep))
        {
            _currentAngle = _desiredAngle;
            _updating = false;
            UpdateRotation();
            return;
        }

        _currentAngle += moveStep;
        // Keeps the angle between 0 and 360 as it runs past either end.
        if (_currentAngle > DegreesInCircle)
        {
            _currentAngle -= DegreesInCircle;
        }
        else if (_currentAngle < 0)
        {
            _currentAngle += DegreesInCircle;
        }
        UpdateRotation();
    }

    void UpdateRotation()
    {
        // The digit turns about the local X axis, with the fixed 180 degrees about Z applied on
        // every update.
        _transform.localRotation = Quaternion.Euler(new Vector3(_currentAngle, 0f, 180f));
    }

    public void SnapToValue()
    {
        _updating = false;
        _currentAngle = _desiredAngle;
        UpdateRotation();
    }

    #endregion
}
