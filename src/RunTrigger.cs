using UnityEngine;

/// <summary>
/// A place the baseball game's active ball can reach, standing for the BaseHit it scores.
/// </summary>
public class RunTrigger : GameBehaviour
{
    public BaseHit Hit;

    public override void OnTriggerStart(Collider other)
    {
        ParlourGameBaseball game = GameSettings.CurrentGame as ParlourGameBaseball;
        if(game != null && game.IsActiveBall(other.gameObject))
        {
            game.OnBallEnteredRunTrigger(this);
        }
    }
}
