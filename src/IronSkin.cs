/*
 * Card that queues a 4-point shield restore for the current player, then base Execute; its
 * estimate is shield 4.
 */
using UnityEngine;

public class IronSkin : Card

{
    public override void Execute()
    {
        ActionsQueue.instance.AddAction(delegate { GameManager.instance.RestorePlayersShield(GameManager.instance.CurrentPlayer, 4); });
        ActionsQueue.instance.AddAction(delegate { base.Execute(); });
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();
        shield = 4;
    }
}
