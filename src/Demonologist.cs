/*
 * Hits the current opponent for 6 when its side string is exactly "Demons" and for 4 otherwise,
 * then queues the base finish. GetPotentialCardStats uses the same test, so the prediction matches
 * the hit.
 */
using UnityEngine;

public class Demonologist : Card
{
    public override void Execute()
    {
        // This is a case-sensitive ordinal string comparison, so any other spelling takes the
        // 4-damage branch.
        if (GameManager.instance.CurrentOpponent.side == "Demons")
        {
            ActionsQueue.instance.AddAction(() => {
                GameManager.instance.HitPlayer(GameManager.instance.CurrentOpponent, 6, false, false);
            });
        }
        else
        {
            ActionsQueue.instance.AddAction(() => {
                GameManager.instance.HitPlayer(GameManager.instance.CurrentOpponent, 4, false, false);
            });
        }

        ActionsQueue.instance.AddAction(() => {
            base.Execute();
        });
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();
        if (GameManager.instance.CurrentOpponent.side == "Demons")
        {
            damage = 6;
        }
        else
        {
            damage = 4;
        }
    }
}
