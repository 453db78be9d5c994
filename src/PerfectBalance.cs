/*
 * Hits the opponent with a d20 roll when either player's health equals their own shield, and with
 * a d6 roll otherwise, then queues the base finish. GetPotentialCardStats runs the same test and
 * predicts 10 or 3 damage.
 */
using UnityEngine;

public class PerfectBalance : Card
{
    public override void Execute()
    {
        // The condition is tested once while Execute runs, so the die is chosen from the values
        // before any queued action changes them. For example, an opponent at 7 health and 7 shield
        // takes the d20 branch even if the user's values differ.
        if (GameManager.instance.CurrentOpponent.HealthPoints == GameManager.instance.CurrentOpponent.ShieldPoints ||
            GameManager.instance.CurrentPlayer.HealthPoints == GameManager.instance.CurrentPlayer.ShieldPoints)
        {
            ActionsQueue.instance.AddAction(() => {
                GameManager.instance.d20Flipper.Flip();
            });

            ActionsQueue.instance.AddAction(() => {
                GameManager.instance.HitPlayer(GameManager.instance.CurrentOpponent, GameManager.instance.d20Flipper.LastFlipIndex, false, false);
            });
        }
        else
        {
            ActionsQueue.instance.AddAction(() => {
                GameManager.instance.d6Flipper.Flip(false);
            });

            ActionsQueue.instance.AddAction(() => {
                GameManager.instance.HitPlayer(GameManager.instance.CurrentOpponent, GameManager.instance.d6Flipper.LastFlipIndex, false, false);
            });
        }

        ActionsQueue.instance.AddAction(() => {
            base.Execute();
        });
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();
        if (GameManager.instance.CurrentOpponent.HealthPoints == GameManager.instance.CurrentOpponent.ShieldPoints ||
            GameManager.instance.CurrentPlayer.HealthPoints == GameManager.instance.CurrentPlayer.ShieldPoints)
        {
            damage = 10;
        }
        else
        {
            damage = 3;
        }
       
    }
}
