/*
 * Tracks one pointer: the first touch on touch platforms, or the left mouse button elsewhere. Its
 * state is exposed through static properties. FixedUpdate decides whether a finger is down, then
 * DoUpdate records the screen position and the movement since the last step, both in raw pixels
 * and as fractions of the screen. Update copies the down flag into the previous-state flag that
 * FingerWasDown returns, but only once after each FixedUpdate. Nothing changes while the loading
 * screen is active.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
    private static Vector3 _currentTouchPosition;
    private static Vector3 _lastTouchPosition;
    private static Vector3 _currentTouchDeltaNormalized;
    private static bool _fingerWasDown = false;

    public static bool FingerIsDown { get; set; }

    private bool _isDirty;

    private void UpdateFingerIsDownState()
    {
        // No press counts while the loading screen shows.
        if (GameSettings.LoadingScreenIsActive)
        {
            FingerIsDown = false;
            return;
        }

        if (UnityHelper.IsTouchPlatform())
        {
            if (Input.touchCount == 0)
            {
                FingerIsDown = false;
                return;
            }

            // Counts as down if any touch is still in progress; touches in the Ended or Canceled
            // phase are ignored.
            FingerIsDown = false;
            foreach (var t in Input.touches)
            {
                if (t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
                {
                    FingerIsDown = true;
                    break;
                }
            }
            return;
        }

        FingerIsDown = Input.GetMouseButton(0);
    }

    public static Vector3 LastTouchPosition
    {
        get
        {
            return _lastTouchPosition;
        }
        set
        {
            _lastTouchPosition = value;
        }
    }

    public static Vector3 CurrentTouchPosition
    {
        get
        {
            return _currentTouchPosition;
        }
        set
        {
            _currentTouchPosition = value;
        }
    }

    /// <summary>
    /// Divides by the screen size, so on a 1024x768 screen a touch at (512, 384) gives (0.5, 0.5,
    /// 0). A zero position returns zero.
    /// </summary>
    public static Vector3 CurrentTouchPositionNormalized
    {
        get
        {
            if (CurrentTouchPosition.magnitude < float.Epsilon)
            {
                return Vector3.zero;
            }
            return new Vector3(CurrentTouchPosition.x / Screen.width, CurrentTouchPosition.y / Screen.height, 0);
        }
    }

    public static Vector3 CurrentTouchDeltaNormalized
    {
        get
        {
            return _currentTouchDeltaNormalized;
        }
        set
        {
            _currentTouchDeltaNormalized = value;
        }
    }

    /// <summary>
    /// Uses touch index 0 on touch platforms and returns zero when no finger is down.
    /// </summary>
    private Vector3 GetCurrentFingerPosition()
    {
        if (!FingerIsDown)
        {
            return Vector3.zero;
        }

        if (UnityHelper.IsTouchPlatform())
        {
            return Input.GetTouch(0).position;
        }
        return Input.mousePosition;
    }

    public static bool FingerWasDown()
    {
        return _fingerWasDown;
    }

    public static bool FingerWasUp()
    {
        return !FingerWasDown();
    }

    void FixedUpdate()
    {

        _isDirty = true;

        UpdateFingerIsDownState();

        DoUpdate();
    }

    /// <summary>
    /// Copies the down state only if a FixedUpdate has run since the last copy, so frames without a
    /// fixed step leave the previous state as it was.
    /// </summary>
    void Update()
    {
        // If not dirty, we don't want to do anything
        if (!_isDirty)
        {
            return;
        }
        
        // Single update per tick
        _isDirty = false;
        _fingerWasDown = FingerIsDown;
    }

    void DoUpdate()
    {
        // No loading
        if (GameSettings.LoadingScreenIsActive)
        {
            return;
        }

        // If physical touch is NOT being used, don't do anything
        if (!FingerIsDown)
        {
            // Delta is supposed to return to zero if not moving
            if (FingerWasDown())
            {
                CurrentTouchDeltaNormalized = Vector3.zero;
            }
            return;
        }

        CurrentTouchPosition = GetCurrentFingerPosition();

        // On the first step of a press both deltas are zeroed, so the jump from the last release
        // point is not reported as movement.
        if (FingerWasUp())
        {
            Vector3 v = Vector3.zero;
            CurrentTouchDeltaNormalized = v;
            CurrentTouchDelta = v;
        }
        else
        {
            // Update Delta of touch
            Vector3 v = CurrentTouchPosition - LastTouchPosition;
            CurrentTouchDeltaNormalized = v;
            CurrentTouchDelta = v;

            // Normalize
            v = CurrentTouchDeltaNormalized;
            if (v.magnitude > float.Epsilon)
            {
                // Converts to screen fractions: a move of 102.4 pixels right on a 1024-wide screen
                // gives x = 0.1, while CurrentTouchDelta keeps the raw pixels.
                _currentTouchDeltaNormalized.x /= Screen.width;
                _currentTouchDeltaNormalized.y /= Screen.height;
            }
        }

        // Stored on every pressed step, so the next delta measures movement since this step.
        LastTouchPosition = CurrentTouchPosition;
    }

    public static Vector3 CurrentTouchDelta { get; set; }
}
