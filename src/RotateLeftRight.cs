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
        // PingPong over the angle range, then centred on zero, gives the swing; e.g. -20 to 20
        // swings -20 to +20. The swing is always centred on zero, not on AngleMin and AngleMax.
        var t = Mathf.PingPong(_time * Speed, range);

        t -= range/2;

        transform.rotation = Quaternion.Euler(new Vector3(0, t, 0));
    }

    public override void OnParlourGameReset()
    {
        _time = 0;
    }
}
