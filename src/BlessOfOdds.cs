/*
 * Sets both players' health to the integer mean of their current health, e.g. 20 and 9 give 29 / 2
 * = 14. The change is applied at once, and only the base finish is queued.
 */
using UnityEngine;

public class BlessOfOdds : Card
{
    public override void Execute()
    {
        int average = (GameManager.instance.CurrentPlayer.HealthPoints + GameManager.instance.CurrentOpponent.HealthPoints) / 2;

        GameManager.instance.CurrentPlayer.HealthPoints = average;
        GameManager.instance.CurrentOpponent.HealthPoints = average;

        ActionsQueue.instance.AddAction(() => {
            base.Execute();
        });
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();

        // Predicted damage is the opponent's drop to the mean; heal is own rise to the mean.
        damage = GameManager.instance.CurrentOpponent.HealthPoints - (GameManager.instance.CurrentPlayer.HealthPoints + GameManager.instance.CurrentOpponent.HealthPoints) / 2;
        // With own health 9 and opponent health 20 the mean is 14, giving damage 6 and heal 5; if
        // the user is ahead, both values come out negative.
        heal = (GameManager.instance.CurrentPlayer.HealthPoints + GameManager.instance.CurrentOpponent.HealthPoints) / 2 - GameManager.instance.CurrentPlayer.HealthPoints;
    }
}
