/*
 * Hits the opponent for the current player's own shield, read when the action runs, and estimates
 * damage from that shield too.
 */
using UnityEngine;

public class GroundShake : Card
{
    public override void Execute()
    {
        ActionsQueue.instance.AddAction(() => { GameManager.instance.HitPlayer(GameManager.instance.CurrentOpponent, GameManager.instance.CurrentPlayer.ShieldPoints); });
        ActionsQueue.instance.AddAction(() => { base.Execute(); });
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();
        damage = GameManager.instance.CurrentPlayer.ShieldPoints;
    }
}
