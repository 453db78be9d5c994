/*
 * Queues a d6 flip, then a shield restore on the current player for the rolled value, read when
 * that action runs, followed by the base finish. The prediction uses a fixed shield of 3.
 */
using UnityEngine;

public class MagicBuckler : Card
{
    public override void Execute()
    {
        ActionsQueue.instance.AddAction(() => {
            GameManager.instance.d6Flipper.Flip(false);
        });

        ActionsQueue.instance.AddAction(() => {
            // The restored shield is capped at the maximum.
            GameManager.instance.RestorePlayersShield(GameManager.instance.CurrentPlayer, GameManager.instance.d6Flipper.LastFlipIndex);
        });

        ActionsQueue.instance.AddAction(() => {
            base.Execute();
        });
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();
        shield = 3;
    }
}
