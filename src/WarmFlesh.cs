/*
 * Queues a d6 flip, then a heal on the current player for that roll, read when the heal runs, and
 * then the base finish. The prediction uses a fixed heal of 3.
 */
using UnityEngine;

public class WarmFlesh : Card
{
    public override void Execute()
    {
        ActionsQueue.instance.AddAction(() => {
            GameManager.instance.d6Flipper.Flip(false);
        });
        ActionsQueue.instance.AddAction(() => {
            GameManager.instance.HealPlayer(GameManager.instance.CurrentPlayer, GameManager.instance.d6Flipper.LastFlipIndex, false, false);
        });

        ActionsQueue.instance.AddAction(() => {
            base.Execute();
        });
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();
        heal = 3;
    }
}
