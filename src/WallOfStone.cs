/*
 * Queues a fixed 4-point shield restore for the current player, then the base card step, and
 * reports 4 as its estimated shield.
 */
using UnityEngine;

public class WallOfStone : Card
{
    public override void Execute()
    {
        ActionsQueue.instance.AddAction(() => { GameManager.instance.RestorePlayersShield(GameManager.instance.CurrentPlayer, 4); });
        ActionsQueue.instance.AddAction(() => { base.Execute(); });
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();
        shield = 4;
    }
}
