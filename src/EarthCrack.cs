/*
 * Queues a hit on the opponent of half the current player's shield, read when the action runs and
 * rounded down by integer division (7 gives 3), then the base action.
 */
using UnityEngine;

public class EarthCrack : Card
{
    public override void Execute()
    {
        ActionsQueue.instance.AddAction(() =>
        {
            GameManager.instance.HitPlayer(GameManager.instance.CurrentOpponent,
                        GameManager.instance.CurrentPlayer.ShieldPoints / 2, false, false);
        });

        ActionsQueue.instance.AddAction(() =>
        {
            base.Execute();
        });
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();

        damage = GameManager.instance.CurrentPlayer.ShieldPoints / 2;
    }
}
