using UnityEngine;

public class Wellness : Card
{
    public override void Execute()
    {
        // At 10 health or less the heal equals current health, doubling it; e.g. 7 goes to 14.
        if (GameManager.instance.CurrentPlayer.HealthPoints <= 10)
        {
            ActionsQueue.instance.AddAction(() => {
                GameManager.instance.HealPlayer(GameManager.instance.CurrentPlayer, GameManager.instance.CurrentPlayer.HealthPoints, false, false);
            });
        }
        else
        {
            // Above 10 health is set straight to 20, outside the queue.
            GameManager.instance.CurrentPlayer.HealthPoints = 20;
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
            // The prediction uses MaxHealth while the effect writes a literal 20.
            heal = GameManager.instance.MaxHealth - GameManager.instance.CurrentPlayer.HealthPoints;
        }
    }
}
