/*
 * Card that queues a 4-point heal and a 4-point shield restore for the current player, then base
 * Execute. The estimate matches both effects.
 */
using UnityEngine;

public class MassiveHeal : Card
{
    public override void Execute()
    {
        ActionsQueue.instance.AddAction(delegate { GameManager.instance.HealPlayer(GameManager.instance.CurrentPlayer, 4); });
        ActionsQueue.instance.AddAction(delegate { GameManager.instance.RestorePlayersShield(GameManager.instance.CurrentPlayer, 4); });
        ActionsQueue.instance.AddAction(delegate { base.Execute(); });
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();
        heal = 4;
        shield = 4;
    }
}
