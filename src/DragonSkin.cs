/*
 * Tops the current player's shield up to the maximum through the action queue, then queues the
 * base card step; the estimate is that gap, e.g. max 10 minus current 3 gives 7.
 */
using UnityEngine;

public class DragonSkin : Card
{
    public override void Execute()
    {
        ActionsQueue.instance.AddAction(() => { GameManager.instance.RestorePlayersShield(GameManager.instance.CurrentPlayer, GameManager.instance.MaxShield - GameManager.instance.CurrentPlayer.ShieldPoints); });
        ActionsQueue.instance.AddAction(() => { base.Execute(); });
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();
        shield = GameManager.instance.MaxShield - GameManager.instance.CurrentPlayer.ShieldPoints;
    }
}
