using UnityEngine;

public class RotateLeftRight : GameBehaviour
{
    private float _time;
    public float AngleMin = -20;
    public float AngleMax = 20;
    public float Speed = 10;

    public override void OnFixedUpdate()
    {
        _time += Time.deltaTime;

        var range = AngleMax - AngleMin;
        // PingPong over the angle range, then offset by AngleMin, gives the swing; e.g. -20 to 20
        // swings -20 to +20, and 0 to 40 swings 0 to +40.
        var t = Mathf.PingPong(_time * Speed, range);

        t += AngleMin;

        transform.rotation = Quaternion.Euler(new Vector3(0, t, 0));
    }

    public override void OnParlourGameReset()
    {
        _time = 0;
    }
}
