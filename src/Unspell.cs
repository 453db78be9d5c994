/*
 * Queues a hit on the opponent of half their shield, rounded down and read when the action runs,
 * then the base action. The preview reads the same value at preview time.
 */
using UnityEngine;

public class Unspell : Card
{
    public override void Execute()
    {
        ActionsQueue.instance.AddAction(() =>
        {
            GameManager.instance.HitPlayer(GameManager.instance.CurrentOpponent,
            GameManager.instance.CurrentOpponent.ShieldPoints / 2, false, false);
        });

        ActionsQueue.instance.AddAction(() =>
        {
            base.Execute();
        });
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();

        damage = GameManager.instance.CurrentOpponent.ShieldPoints / 2;
    }
}
