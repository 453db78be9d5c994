/*
 * Sets the current opponent's health and shield both to their integer mean, e.g. 7 and 4 give 11 /
 * 2 = 5. The change is made at once rather than through the queue, and only the base card finish
 * is queued.
 */
using UnityEngine;

public class ArtessianHole : Card
{
    public override void Execute()
    {
        int average = (GameManager.instance.CurrentOpponent.HealthPoints + GameManager.instance.CurrentOpponent.ShieldPoints) / 2;

        GameManager.instance.CurrentOpponent.HealthPoints = average;
        GameManager.instance.CurrentOpponent.ShieldPoints = average;

        ActionsQueue.instance.AddAction(() => {
            base.Execute();
        });
    }
    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();
    }
}
