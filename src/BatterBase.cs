using UnityEngine;

/// <summary>
/// The player's batter: a turn of Control starts a swing of Bat through its arc about the
/// batter's up axis, and the faster the turn the more power.
/// </summary>
public class BatterBase : GameBehaviour
{
    public GameObject Bat;
    public PennyArcadeControl Control;

    public float SwingAngle = 150f;      // degrees the bat turns from rest to the end of a swing
    public float SwingTime = 0.3f;
    public float FullPowerInput = 0.15f; // UserInput.x per step for full power: radians for a knob, a fraction for a slider
    public float HitForce = 100f;        // impulse of OnHitBall at full power

    private Vector3 _restPosition;
    private Quaternion _restRotation;
    private bool _swinging;
    private float _swingPercent;
    private float _swingPower;

    protected override void OnAwake()
    {
        _restPosition = Bat.transform.localPosition;
        _restRotation = Bat.transform.localRotation;
    }

    public bool IsSwinging()
    {
        return _swinging;
    }

    public float GetSwingPower()
    {
        return _swingPower;
    }

    public float GetSwingPercent()
    {
        return _swingPercent;
    }

    public void OnHitBall(Rigidbody ball, Ray ray, RaycastHit hit)
    {
        ball.velocity = Vector3.zero;
        ball.AddForce(hit.normal * HitForce * _swingPower, ForceMode.Impulse);
    }

    public override void OnFixedUpdate()
    {
        float input = Mathf.Abs(Control.UserInput.x);
        if(input > 0f)
        {
            if(!_swinging)
            {
                _swinging = true;
                _swingPower = 0f;
            }
            // The fastest step of the turn so far sets the power.
            _swingPower = Mathf.Max(_swingPower, Mathf.Clamp01(input / FullPowerInput));
        }

        if(!_swinging)
            return;

        _swingPercent = Mathf.Min(_swingPercent + Time.deltaTime / SwingTime, 1f);
        if(_swingPercent >= 1f)
            OnParlourGameReset();   // the swing is over: back to rest
        else
            SetBatAngle(SwingAngle * _swingPercent);
    }

    public override void OnParlourGameReset()
    {
        _swinging = false;
        _swingPercent = 0f;
        _swingPower = 0f;
        SetBatAngle(0f);
    }

    private void SetBatAngle(float degrees)
    {
        Bat.transform.localPosition = _restPosition;
        Bat.transform.localRotation = _restRotation;
        Bat.transform.RotateAround(transform.position, transform.up, degrees);
    }
}
