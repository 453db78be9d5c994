/*
 * Deals damage equal to the opponent's shield, and uses the same value as its estimate.
 */
using UnityEngine;

public class Disarm : Card
{
    public override void Execute()
    {
        // The hit is queued only if the opponent has shield now, and its amount is read again when
        // the action runs.
        if (GameManager.instance.CurrentOpponent.ShieldPoints > 0)
        {
            ActionsQueue.instance.AddAction(() => { GameManager.instance.HitPlayer(GameManager.instance.CurrentOpponent, GameManager.instance.CurrentOpponent.ShieldPoints); });
        }
        ActionsQueue.instance.AddAction(() => { base.Execute(); });
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();
        damage = GameManager.instance.CurrentOpponent.ShieldPoints;
    }
}
