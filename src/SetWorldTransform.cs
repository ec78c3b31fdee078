/*
 * Moves the object to a fixed world position on start, then disables itself.
 */
using UnityEngine;

public class SetWorldTransform : MonoBehaviour
{
    public Vector3 WorldPosition;

    private void Start()
    {
         transform.position = WorldPosition;
         enabled = false;
    }
}
