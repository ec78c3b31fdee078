/*
 * Timer component on its own child object, polled in fixed steps against Time.time. CreateTimer
 * builds the child under the given parent, stores the callback and timings through Create, then
 * calls StartTimer to schedule the first call. Call runs the callback and then either reschedules
 * by repeatTime or destroys the timer; a null callback also destroys it. The game's pause, resume
 * and reset events route to Pause, Resume and Kill.
 */
using UnityEngine;

public class GLTimer : GameBehaviour
{
    private bool _autoRepeat = false;
    private TimerDelegate _callback;

    private float _firstCallTime;
    private float _repeatTime;

    private float _nextCallTime;

    private bool _running = false;

    public void Call()
    {
        if(_callback != null) 
        {
            _callback.Invoke();
        }
        else
        {
            // The game object that created us was destroyed, but our referencing game object was not destroyed
            // before us (Since we are a child of that game object, we are destroyed as well)
            Kill();
            return;
        }

        if(_autoRepeat)
        {
            // Rescheduling counts from now rather than from the missed due time, so a late step
            // pushes every later call back as well.
            _nextCallTime = Time.time + _repeatTime;
        }
        else
        {
            Kill();
        }
    }

    public void StartTimer()
    {
        _running = true;
        _nextCallTime = Time.time + _firstCallTime;
    }

    public void Kill()
    {
        // Destroy waits for the end of the frame; a killed timer must not fire before then.
        _running = false;
        Destroy(gameObject);
    }

    public void Pause()
    {
        // This guard stops a second Pause from subtracting the time twice.
        if(!_running)
            return;
        
        _running = false;
        // While paused, _nextCallTime holds the seconds left; for example, due at 12 and paused at
        // 10 leaves 2, and resuming at 30 makes it due at 32.
        _nextCallTime -= Time.time;
    }

    public override void OnParlourGameReset()
    {
        Kill();
    }

    public override void OnPause()
    {
        Pause();
    }

    public override void OnResume()
    {
        Resume();
    }
    
    public override void OnFixedUpdate()
    {
        if(!_running)
            return;

        // The time is checked only on fixed steps, so a call can fire up to one fixed step late.
        if(Time.time < _nextCallTime)
            return;

        Call();
    }

    public void Resume()
    {
        // This guard stops a second Resume from adding the time twice.
        if(_running)
            return;

        _running = true;
        _nextCallTime += Time.time;
    }

    public void AddSeconds(float seconds)
    {
        // Works in both states: while paused it lengthens the remaining delay, and while running
        // it moves the due time.
        _nextCallTime += seconds;
    }

    public void Create(TimerDelegate callback,
                       float firstCallTime,
                       bool autoRepeat,
                       float repeatTime)
    {
        _callback = callback;
        _firstCallTime = firstCallTime;

        _autoRepeat = autoRepeat;
            _repeatTime = repeatTime;
    }

    public static GLTimer CreateTimer(GameObject parentObject, 
                                      TimerDelegate callback,
                                      float firstCallTime,
                                      bool autoRepeat = false,
                                      float repeatTime = 1.0f)
    {
        return CreateTimer(parentObject, "Timer", callback, firstCallTime, autoRepeat, repeatTime);
    }

    public static GLTimer CreateTimer(GameObject parentObject,
                                      string timerName, 
                                      TimerDelegate callback,
                                      float firstCallTime,
                                      bool autoRepeat = false,
                                      float repeatTime = 1.0f)
    {
        GameObject timerObject = new GameObject(timerName);
        // Parenting ties the timer to the parent object, because Unity destroys child objects
        // along with their parent.
        timerObject.transform.parent = parentObject.transform;

        GLTimer timer = timerObject.AddComponent<GLTimer>();
        timer.Create(callback, firstCallTime, autoRepeat, repeatTime);

        // The firstCallTime delay is counted from this moment.
        timer.StartTimer();
        return timer;
    }
}
