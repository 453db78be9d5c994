/*
 * Heals the current player by their own health when it is 10 or less, e.g. 7 gives a heal of 7.
 * Otherwise it sets health to MaxHealth. In both cases it then queues the base finish.
 */
using UnityEngine;

public class Wellness : Card
{
    public override void Execute()
    {
        if (GameManager.instance.CurrentPlayer.HealthPoints <= 10)
        {
            ActionsQueue.instance.AddAction(() => {
                // HealthPoints is read when this action runs, not when Execute tests it above.
                GameManager.instance.HealPlayer(GameManager.instance.CurrentPlayer, GameManager.instance.CurrentPlayer.HealthPoints, false, false);
            });
        }
        else
        {
            // Above 10 health is set straight to the maximum, outside the queue.
            GameManager.instance.CurrentPlayer.HealthPoints = GameManager.instance.MaxHealth;
        }
        ActionsQueue.instance.AddAction(() => {
            base.Execute();
        });
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();
        if (GameManager.instance.CurrentPlayer.HealthPoints <= 10)
        {
            heal = GameManager.instance.CurrentPlayer.HealthPoints;
        }
        else
        {
            // This mirrors Execute: above 10, the prediction is the gap to MaxHealth, so at
            // exactly MaxHealth it is 0.
            heal = GameManager.instance.MaxHealth - GameManager.instance.CurrentPlayer.HealthPoints;
        }
    }
}
