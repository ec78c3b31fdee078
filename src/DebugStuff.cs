/*
 * A debug helper that logs the object's name every frame and lets the Menu key switch the physics
 * step.
 */
using UnityEngine;

public class DebugStuff : MonoBehaviour
{
    private bool _lowFixedTimeStep;

    private void Start()
    {

    }

    // Update is called once per frame
    private void Update()
    {
        Debug.Log(gameObject.name);

        if (Input.GetKeyDown(KeyCode.Menu))
        {
            // Each press flips between a 0.01 step (100 physics steps per second) and the usual
            // 0.02 step (50 per second).
            _lowFixedTimeStep = !_lowFixedTimeStep;

            if (_lowFixedTimeStep)
            {
                Time.fixedDeltaTime = 0.01f;
            }
            else
            {
                Time.fixedDeltaTime = 0.02f;
            }
        }
    }
}
