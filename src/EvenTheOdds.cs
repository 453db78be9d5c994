/*
 * Sets the health and shield of both players to 8 at once, then queues the base finish.
 */
using UnityEngine;

public class EvenTheOdds : Card
{
    public override void Execute()
    {
        GameManager.instance.CurrentOpponent.HealthPoints = 8;
        GameManager.instance.CurrentOpponent.ShieldPoints = 8;
        GameManager.instance.CurrentPlayer.HealthPoints = 8;
        GameManager.instance.CurrentPlayer.ShieldPoints = 8;

        ActionsQueue.instance.AddAction(() => {
            base.Execute();
        });
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();

        // Damage counts both of the opponent's changes; with opponent health 12 and shield 5 it is
        // 4 + (-3) = 1. Heal and shield go negative when the user is above 8.
        damage = (GameManager.instance.CurrentOpponent.HealthPoints - 8) + (GameManager.instance.CurrentOpponent.ShieldPoints - 8);
        heal = 8 - GameManager.instance.CurrentPlayer.HealthPoints;
        shield = 8 - GameManager.instance.CurrentPlayer.ShieldPoints;
    }
}
