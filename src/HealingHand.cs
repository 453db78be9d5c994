/*
 * Queues a fixed 2-point heal for the current player, then the base card step, and reports 2 as
 * its estimated healing.
 */
using UnityEngine;

public class HealingHand : Card
{
    public override void Execute()
    {
        ActionsQueue.instance.AddAction(() => { GameManager.instance.HealPlayer(GameManager.instance.CurrentPlayer, 2); });
        ActionsQueue.instance.AddAction(() => { base.Execute(); });
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();
        heal = 2;
    }
}
