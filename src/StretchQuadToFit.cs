using UnityEngine;

public class StretchQuadToFit : MonoBehaviour
{
    public Camera Camera;

    private void Start()
    {
        // Height is the orthographic size and width scales by aspect; e.g. 16:9 with size 5 gives
        // about 8.9 by 5.
        var ratio = (float) Screen.width/Screen.height;

        var scale = new Vector3
        {
            x = ratio * Camera.orthographicSize,
            y = Camera.orthographicSize,
            z = 1
        };

        transform.localScale = scale;
    }
}
