/*
 * Card that pauses the action queue, queues a d20 flip and a hit on the current opponent for the
 * flipper's LastFlipIndex, starts a coin flip, then queues base Execute.
 */
using UnityEngine;

public class WallOfFire : Card
{
    public override void Execute()
    {
        ActionsQueue.instance.Pause();
        
        ActionsQueue.instance.AddAction(delegate { GameManager.instance.d20Flipper.Flip(); });

        ActionsQueue.instance.AddAction(delegate { GameManager.instance.HitPlayer(GameManager.instance.CurrentOpponent, GameManager.instance.d20Flipper.LastFlipIndex); });
        GameManager.instance.coinFlipper.Flip(true);
        ActionsQueue.instance.AddAction(delegate { base.Execute(); });
    }
    /// <summary>
    /// Runs Card.Execute directly and skips this override's queued effects.
    /// </summary>
    public override void BaseExecute()
    {
        base.Execute();
    }
    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();
        // Integer division: 21 / 2 = 10.
        damage = (20 + 1) / 2;
    }
}
