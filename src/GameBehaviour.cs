/*
 * Turns Unity's lifecycle, trigger and collision messages into virtual On* hooks that subclasses
 * override, and adds sound and wait helpers. Only the Update and FixedUpdate hooks check Paused;
 * the Awake, Start, trigger and collision hooks always pass through. Every PlaySound overload ends
 * in GameSettings.SoundManager, and GlWaitForSeconds runs a coroutine that counts down only
 * unpaused frames.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Base of the game's scripts: Unity's messages call the On* methods, and the per-frame work is
/// skipped while Paused.
/// </summary>
public class GameBehaviour : MonoBehaviour
{
    public bool Paused { get; set; }

    void Awake()
    {
        OnAwake();
    }

    void Start()
    {
        OnStart();
    }

    void Update()
    {
        // Paused is checked every frame, so OnUpdate stops from the first Update after Paused is
        // set and starts again once it is cleared.
        if(!Paused)
            OnUpdate();
    }

    void FixedUpdate()
    {
        if(!Paused)
            OnFixedUpdate();
    }

    void OnTriggerEnter(Collider other)
    {
        OnTriggerStart(other);
    }

    void OnTriggerStay(Collider other)
    {
        OnTriggerContinue(other);
    }

    void OnTriggerExit(Collider other)
    {
        OnTriggerStop(other);
    }

    void OnCollisionEnter(Collision col)
    {
        OnCollisionStart(col);
    }

    void OnCollisionStay(Collision col)
    {
        OnCollisionContinue(col);
    }

    void OnCollisionExit(Collision col)
    {
        OnCollisionStop(col);
    }

    protected virtual void OnAwake() { }
    public virtual void OnStart() { }
    public virtual void OnUpdate() { }
    public virtual void OnFixedUpdate() { }

    public virtual void OnTriggerStart(Collider other) { }
    public virtual void OnTriggerContinue(Collider other) { }
    public virtual void OnTriggerStop(Collider other) { }
    public virtual void OnCollisionStart(Collision col) { }
    public virtual void OnCollisionContinue(Collision col) { }
    public virtual void OnCollisionStop(Collision col) { }

    /// <summary>
    /// No method here calls OnPause, OnResume or the three parlour-game hooks; they are empty entry
    /// points for subclasses, unlike OnActivated, which Activate reaches.
    /// </summary>
    public virtual void OnPause() { }
    public virtual void OnResume() { }
    public virtual void OnParlourGameReset() { }
    public virtual void OnParlourGameActivated() { }
    public virtual void OnParlourGameDeactivated() { }

    public void Activate()
    {
        OnActivated();
    }

    protected virtual void OnActivated() { }

    protected void PlaySound(AudioClip clip)
    {
        // Defaults to full volume and Medium priority, taking the same path as the two-argument
        // overload.
        PlaySound(clip, 1f, SoundPriority.Medium);
    }

    protected void PlaySound(AudioClip clip, SoundPriority priority)
    {
        PlaySound(clip, 1f, priority);
    }

    protected void PlaySound(AudioClip clip, float volume, SoundPriority priority)
    {
        GameSettings.SoundManager.PlaySound(clip, volume, priority);
    }

    /// <summary>
    /// Yield this to wait seconds of game time; the wait does not run down while Paused.
    /// </summary>
    protected Coroutine GlWaitForSeconds(float seconds)
    {
        return StartCoroutine(DoGlWaitForSeconds(seconds));
    }

    IEnumerator DoGlWaitForSeconds(float seconds)
    {
        while (seconds > 0)
        {
            // With seconds 0.05 and deltaTime 0.02 the count goes 0.03, 0.01, -0.01, so the wait
            // spans three unpaused frames. Paused frames yield without counting, and a value of
            // zero or less ends the wait at once.
            if (!Paused) seconds -= Time.deltaTime;
            yield return null;
        }
    }
}
