/*
 * Queues a hit on the opponent equal to their shield, then a heal for the current player, then the
 * base action.
 */
using UnityEngine;

public class QuickSilver : Card
{
    public override void Execute()
    {
        // The heal uses the opponent's shield at play time, while the hit reads it when its action
        // runs, so the two can differ if the shield changes in between.
        int healAmount = GameManager.instance.CurrentOpponent.ShieldPoints;
        ActionsQueue.instance.AddAction(() =>
        {
            GameManager.instance.HitPlayer(GameManager.instance.CurrentOpponent, 
                GameManager.instance.CurrentOpponent.ShieldPoints, false, false);
        });


        ActionsQueue.instance.AddAction(() =>
        {
            GameManager.instance.HealPlayer(GameManager.instance.CurrentPlayer, healAmount
                , false, false);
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
        heal = GameManager.instance.CurrentOpponent.ShieldPoints;
    }
}
