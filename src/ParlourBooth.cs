/*
 * A booth behaviour that holds a reference to a menu camera.
 */
using UnityEngine;

public class ParlourBooth : GameBehaviour
{
    public Camera MenuCamera;

    public override void OnStart()
    {

    }
}
