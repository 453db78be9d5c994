/*
 * Queues a d20 flip, then a shield restore on the current player for that roll, read when the
 * restore runs, and then the base finish. The prediction uses a fixed shield of 10.
 */
using UnityEngine;

public class MagicFortress : Card
{
    public override void Execute()
    {
        ActionsQueue.instance.AddAction(() => {
            GameManager.instance.d20Flipper.Flip();
        });

        ActionsQueue.instance.AddAction(() => {
            GameManager.instance.RestorePlayersShield(GameManager.instance.CurrentPlayer, GameManager.instance.d20Flipper.LastFlipIndex);
        });

        ActionsQueue.instance.AddAction(() => {
            base.Execute();
        });
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();
        shield = 10;
    }
}
