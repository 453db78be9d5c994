/*
 * Card that queues a 2-point shield restore for the current player, then base Execute; its
 * estimate is shield 2.
 */
using UnityEngine;

public class SecondSkin : Card
{
    public override void Execute()
    {
        ActionsQueue.instance.AddAction(delegate { GameManager.instance.RestorePlayersShield(GameManager.instance.CurrentPlayer, 2); });
        ActionsQueue.instance.AddAction(delegate { base.Execute(); });
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();
        shield = 2;
    }
}
