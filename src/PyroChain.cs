/*
 * Queues a fixed 4-point hit on the opponent, then the base card step, and reports 4 as its
 * estimated damage.
 */
using UnityEngine;

public class PyroChain : Card
{
    public override void Execute()
    {
        ActionsQueue.instance.AddAction(() => { GameManager.instance.HitPlayer(GameManager.instance.CurrentOpponent, 4); });
        ActionsQueue.instance.AddAction(() => { base.Execute(); });
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();
        damage = 4;
    }
}
