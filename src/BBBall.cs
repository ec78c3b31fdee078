/*
 * Baseball ball that fetches its batter from the current game on activation. When
 * UseRayCastToDetectHit is set, it sphere-casts ahead along its velocity on each physics step and
 * passes every hit to that batter. MSG_ResetState clears its motion and marks it alive, and a
 * parlour game reset destroys it.
 */
using UnityEngine;

public class BBBall : GameBehaviour
{
    public BatterBase ParentBatter;

    public LayerMask LayerMask;      // mask for ball hit detection
    public bool UseRayCastToDetectHit = false;
    public bool Alive;

    public float CastDist = 5.0f;
    public float CastRadius = 1.0f;

    private Vector3 _raycastHitPos;

    protected override void OnActivated()
    {
        // The checks below only log errors; the field keeps whatever the game returned, even when
        // the bat is missing.
        ParentBatter = GameSettings.CurrentGame.GetBatter();
        if(ParentBatter == null)
        {
            Debug.LogError("No ParentBatter Found In CurrentGame");
            return;
        }

        if(ParentBatter.Bat == null)
        {
            Debug.LogError("ParentBatter.Bat is Not Assigned");
            return;
        }
    }

    public void MSG_ResetState()
    {
        rigidbody.velocity = Vector3.zero;
        rigidbody.angularVelocity = Vector3.zero;

        Alive = true;
    }

    override public void OnFixedUpdate()
    {
        if(!UseRayCastToDetectHit)
        {
            return;
        }

        Ray ray = new Ray(rigidbody.position, rigidbody.velocity.normalized);
        // Every collider on LayerMask within CastRadius along CastDist units ahead counts, so a
        // single step can call OnHitBall several times.
        RaycastHit[] hits = Physics.SphereCastAll(ray, CastRadius, CastDist, LayerMask);

        if(hits.Length <= 0)
            return;

        Debug.Log("hit this many objects: " + hits.Length);
        foreach(RaycastHit hit in hits)
        {
            Debug.Log("raycast: " + hit.collider.gameObject.name);

            _raycastHitPos = hit.point;      // for debugging
            ParentBatter.OnHitBall(rigidbody, ray, hit);
        }
    }

    public override void OnParlourGameReset()
    {
        Destroy(gameObject);    // don't even use MSG_Reset
    }

    protected void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        // Draws the last hit point found by the cast; before any hit it sits at the world origin.
        Gizmos.DrawSphere(_raycastHitPos, 2.0f);
    }
}
