/*
 * Queues a fixed 2-point hit on the opponent, then the base card step, and reports 2 as its
 * estimated damage.
 */
using UnityEngine;

public class SharpClaws : Card
{
    public override void Execute()
    {
        ActionsQueue.instance.AddAction(() => { GameManager.instance.HitPlayer(GameManager.instance.CurrentOpponent, 2); });
        ActionsQueue.instance.AddAction(() => { base.Execute(); });
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();
        damage = 2;
    }
}
