using UnityEngine;

// This object sits on the collider, next to the real object, it redirects all collisions to that object

public class CollisionRedirect : GameBehaviour {
    /// <summary>
    /// Must be set before any event arrives; every handler forwards to it unguarded.
    /// </summary>
    public GameBehaviour TargetComponent;

    public override void OnTriggerStart(Collider other)
    { TargetComponent.OnTriggerStart(other); }

    public override void OnTriggerContinue(Collider other)
    { TargetComponent.OnTriggerContinue(other); }

    public override void OnTriggerStop(Collider other)
    { TargetComponent.OnTriggerStop(other); }

    public override void OnCollisionStart(Collision col)
    { TargetComponent.OnCollisionStart(col); }

    public override void OnCollisionContinue(Collision col)
    { TargetComponent.OnCollisionContinue(col); }

    public override void OnCollisionStop(Collision col)
    { TargetComponent.OnCollisionStop(col); }
}
