/*
 * Queues a 5-point shield restore for the current opponent, then the base card step; there is no
 * estimate override.
 */
using UnityEngine;

public class DaaanasGift : Card
{
    public override void Execute()
    {
        ActionsQueue.instance.AddAction(() => { GameManager.instance.RestorePlayersShield(GameManager.instance.CurrentOpponent, 5); });
        ActionsQueue.instance.AddAction(() => { base.Execute(); });
    }
}
