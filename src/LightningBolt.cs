/*
 * Card that queues 4 damage to the current opponent, then base Execute; its estimate is damage 4.
 */
using UnityEngine;

public class LightningBolt : Card
{
    public override void Execute()
    {
        ActionsQueue.instance.AddAction(delegate { GameManager.instance.HitPlayer(GameManager.instance.CurrentOpponent, 4); });
        ActionsQueue.instance.AddAction(delegate { base.Execute(); });
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();
        damage = 4;
    }
}
