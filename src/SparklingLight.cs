/*
 * Card that queues 2 damage to the current opponent, then base Execute; its estimate is damage 2.
 */
using UnityEngine;

public class SparklingLight : Card
{
    public override void Execute()
    {
        ActionsQueue.instance.AddAction(delegate { GameManager.instance.HitPlayer(GameManager.instance.CurrentOpponent, 2); });
        ActionsQueue.instance.AddAction(delegate { base.Execute(); });
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();
        damage = 2;
    }
}
