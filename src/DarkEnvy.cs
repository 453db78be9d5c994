/*
 * Takes the opponent's shield when played and, through the action queue, gives that amount to the
 * current player's shield before the card's base action.
 */
using UnityEngine;

public class DarkEnvy : Card
{
    public override void Execute()
    {
        int shieldPointsToAdd = GameManager.instance.CurrentOpponent.ShieldPoints;
        // The amount is captured and zeroed now, not inside the queued action, so the restore uses
        // the shield at play time.
        GameManager.instance.CurrentOpponent.ShieldPoints = 0;

        ActionsQueue.instance.AddAction(() =>
        {
            GameManager.instance.RestorePlayersShield(GameManager.instance.CurrentPlayer,
                        shieldPointsToAdd, true, false);
        });

        ActionsQueue.instance.AddAction(() =>
        {
            base.Execute();
        });
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();

        damage = GameManager.instance.CurrentOpponent.ShieldPoints;
        shield = GameManager.instance.CurrentOpponent.ShieldPoints;
    }
}
