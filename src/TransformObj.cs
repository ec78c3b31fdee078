/*
 * Holds a world position and rotation copied from a Transform, either at construction or by a
 * later Set call.
 */
using UnityEngine;

public class TransformObj
{
    public Vector3 Position;
    public Quaternion Rotation;

    public TransformObj(Transform t)
    {
        Set(t);
    }

    public TransformObj()
    {

    }

    public void Set(Transform t)
    {
        Position = t.position;
        Rotation = t.rotation;
    }
}
