/*
 * Destroys every child object of this transform when a parlour game resets.
 */
using UnityEngine;

public class InstantiatedObjectsParent : GameBehaviour
{
    public override void OnParlourGameReset()
    {
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }
    }
}
