/*
 * Hits the opponent for at most 2, capped by their shield, and estimates the same amount.
 */
using UnityEngine;

public class DispelMagic : Card
{
    public override void Execute()
    {
        // The check happens at Execute time and fixes the amount. Shield 5 queues a hit of 2,
        // shield 1 a hit of 1, and shield 0 queues no hit at all, matching the estimate of 0 from
        // the else branch.
        if (GameManager.instance.CurrentOpponent.ShieldPoints >= 2)
        {
            ActionsQueue.instance.AddAction(() => { GameManager.instance.HitPlayer(GameManager.instance.CurrentOpponent, 2); });
        }
        else if (GameManager.instance.CurrentOpponent.ShieldPoints == 1)
        {
            ActionsQueue.instance.AddAction(() => { GameManager.instance.HitPlayer(GameManager.instance.CurrentOpponent, 1); });
        }
        ActionsQueue.instance.AddAction(() => { base.Execute(); });
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();
        if (GameManager.instance.CurrentOpponent.ShieldPoints >= 2)
        {
            damage = 2;
        }
        else
        {
            damage = GameManager.instance.CurrentOpponent.ShieldPoints;
        }
    }
}
