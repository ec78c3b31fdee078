/*
 * Bobs the object up and down on a sine wave. Each frame it removes only the offset it added the
 * frame before, so other changes to the position are kept.
 */
using UnityEngine;

public class CameraBob : MonoBehaviour
{
    public float BobAmount = 0.01f;
    public float BobSpeed = 1.0f;

    private float _offset;

    private void Start()
    {

    }

    // Update is called once per frame
    private void Update()
    {
        Vector3 position = transform.position;
        // Removing the old offset first keeps the bob from building up over frames.
        position.y -= _offset;

        // Example: with BobAmount 0.01, the offset swings between -0.01 and +0.01, and BobSpeed
        // sets how fast it cycles.
        _offset = Mathf.Sin(Time.time * BobSpeed) * BobAmount;

        position.y += _offset;

        transform.position = position;
    }
}
