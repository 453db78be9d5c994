/*
 * Queues a fixed 2-point hit on the opponent with the first flag set to true, followed by the base
 * action; the preview shows 2 damage.
 */
using UnityEngine;

public class SharpFangs : Card
{
    public override void Execute()
    {
        ActionsQueue.instance.AddAction(() =>
        {
            GameManager.instance.HitPlayer(GameManager.instance.CurrentOpponent,
            2, true, false);
        });

        ActionsQueue.instance.AddAction(() =>
        {
            base.Execute();
        });

    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();

        damage = 2;
    }
}
