/*
 * Trigger zone that decides what happens when the active ball enters while the bat is inside it. A
 * swing that is 95% or more done, or no swing at all, just stops the ball. Otherwise it plays the
 * hit sound, scales HitDirection by the batter's swing power, adds random jitter and applies an
 * impulse. The static CurrentArea remembers the zone that last hit the ball until the ball leaves
 * it.
 */
using UnityEngine;

public class BaseballHitArea : GameBehaviour
{
    private const float RandomVariationToBallHit = 20;

    public Vector3 HitDirection = new Vector3(0, 50, -100);    // bat is going to hit ball this direction (and away from mound)

    public static BaseballHitArea CurrentArea = null;

    public bool CanBeHitDown = false;

    private ParlourGameBaseball _baseballGame;
    private bool _batIsInTrigger = false;

    public override void OnParlourGameActivated()
    {
        _baseballGame = GameSettings.CurrentGame as ParlourGameBaseball;
        // This relies on Unity's object-to-bool conversion, so a missing game, or one that is not
        // a baseball game, fails the check and logs an error.
        if(!_baseballGame)
        {
            Debug.LogError("baseball game is null");
            return;
        }
    }

    public override void OnTriggerStart(Collider other)
    {
        if(_baseballGame.IsActiveBall(other.gameObject))
        {
            OnBallEnteredTrigger(other.gameObject.rigidbody);
            return;
        }

        if(_baseballGame.IsBat(other.gameObject))
        {
            OnBatEnteredTrigger(other);
            return;
        }
    }

    private void OnBatEnteredTrigger(Collider other)
    {
        _batIsInTrigger = true;
    }

    private void OnBallEnteredTrigger(Rigidbody ballRigidbody)
    {
        if(!_batIsInTrigger)
            return;

        if(_baseballGame.GetSwingPercent() >= 0.95f || !_baseballGame.GetBatter().IsSwinging())
        {
            ballRigidbody.velocity = Vector3.zero;
            return;
        }

        PlaySound(BaseballSoundList.Instance.OnHitBall);

        float force = _baseballGame.GetBatter().GetSwingPower();

        // Zero out velocity before new force applied, to clear ball in-air state
        ballRigidbody.velocity = Vector3.zero;

        Vector3 adjustedHitDirection = HitDirection * force;
        // Each axis gets up to ±20 extra; with force 1 the x component lands between -20 and 20,
        // and y between 30 and 70.
        adjustedHitDirection += Vector3.right   * Random.Range(-1f, 1f) * RandomVariationToBallHit;
        adjustedHitDirection += Vector3.forward * Random.Range(-1f, 1f) * RandomVariationToBallHit;
        adjustedHitDirection += Vector3.up      * Random.Range(-1f, 1f) * RandomVariationToBallHit;

        if(CanBeHitDown)
        {
            // The integer Random.Range excludes its maximum, so it yields 0 to 4; values 0 to 2
            // hit down, a 3 in 5 chance.
            bool hitDown = Random.Range(0, 5) < 3;
            if(hitDown)
            {
                // Flipping y and halving the vector drives the ball into the ground at half
                // strength.
                adjustedHitDirection.y = -adjustedHitDirection.y;
                adjustedHitDirection *= 0.5f;
            }

            // A possible out is reported whether or not the ball was actually sent down.
            _baseballGame.OnPotentialOutHit();
        }
        else
        {
            _baseballGame.OnPotentialRunScoringHit();
        }

        ballRigidbody.rigidbody.AddForce(adjustedHitDirection, ForceMode.Impulse); 
        CurrentArea = this;
    }

    public override void OnTriggerStop(Collider other)
    {
        // Only the zone that set CurrentArea clears it, so a ball leaving any other zone leaves
        // the value unchanged.
        if(_baseballGame.IsActiveBall(other.gameObject) && CurrentArea == this)
        {
            CurrentArea = null;
        }

        if(!_baseballGame.IsBat(other.gameObject))
            return;

        _batIsInTrigger = false;
    }
}
