/*
 * Card that queues a d20 flip, then heals the current player by the flipper's LastFlipIndex, which
 * is read when that action runs.
 */
using UnityEngine;

public class MercifulHand : Card
{
    public override void Execute()
    {
        ActionsQueue.instance.AddAction(delegate { GameManager.instance.d20Flipper.Flip(); });
        ActionsQueue.instance.AddAction(delegate { GameManager.instance.HealPlayer(GameManager.instance.CurrentPlayer, GameManager.instance.d20Flipper.LastFlipIndex); });
        ActionsQueue.instance.AddAction(delegate { base.Execute(); });
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();
        // Integer division: 21 / 2 = 10.
        heal = (20 + 1) / 2;
    }
}
