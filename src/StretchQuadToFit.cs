using UnityEngine;

public class StretchQuadToFit : MonoBehaviour
{
    public Camera Camera;

    private void Start()
    {
        // The orthographic size is half the view's height, so the height is twice it and the width
        // that times the aspect; e.g. 16:9 with size 5 gives about 17.8 by 10.
        var ratio = (float) Screen.width/Screen.height;

        var scale = new Vector3
        {
            x = ratio * 2 * Camera.orthographicSize,
            y = 2 * Camera.orthographicSize,
            z = 1
        };

        transform.localScale = scale;
    }
}
