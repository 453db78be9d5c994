/*
 * Card that queues a 4-point heal for the current player, then base Execute; its estimate is heal
 * 4.
 */
using UnityEngine;

public class Restoration : Card
{
    public override void Execute()
    {
        ActionsQueue.instance.AddAction(delegate { GameManager.instance.HealPlayer(GameManager.instance.CurrentPlayer, 4); });
        ActionsQueue.instance.AddAction(delegate { base.Execute(); });
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();
        heal = 4;
    }
}
