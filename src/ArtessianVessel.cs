/*
 * Sets the current player's health and shield both to their integer mean, e.g. 9 and 2 give 11 / 2
 * = 5. The change is made at once rather than through the queue, and only the base card finish is
 * queued.
 */
using UnityEngine;

public class ArtessianVessel : Card
{
    public override void Execute()
    {
        int average = (GameManager.instance.CurrentPlayer.HealthPoints + GameManager.instance.CurrentPlayer.ShieldPoints) / 2;

        GameManager.instance.CurrentPlayer.HealthPoints = average;
        GameManager.instance.CurrentPlayer.ShieldPoints = average;

        ActionsQueue.instance.AddAction(() => {
            base.Execute();
        });
    }
    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();
    }
}
