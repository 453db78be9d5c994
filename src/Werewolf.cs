/*
 * Swaps the current player's health and shield at once. The exception is a shield of 0, where only
 * the base finish is queued and health stays as it is.
 */
using UnityEngine;

public class Werewolf : Card
{
    public override void Execute()
    {
        if (GameManager.instance.CurrentPlayer.ShieldPoints == 0)
        {
            ActionsQueue.instance.AddAction(() => {
                base.Execute();
            });
            // Returning here skips the swap, so a shield of 0 never becomes the player's health.
            return;
        }

        int tmp = GameManager.instance.CurrentPlayer.HealthPoints;

        GameManager.instance.CurrentPlayer.HealthPoints = GameManager.instance.CurrentPlayer.ShieldPoints;
        GameManager.instance.CurrentPlayer.ShieldPoints = tmp;
        
        ActionsQueue.instance.AddAction(() => {
            base.Execute();
        });
    }
    public override void GetPotentialCardStats() {
        base.GetPotentialCardStats();
        // With health 12 and shield 5, the prediction is heal -7 and shield 7, the signed change
        // each value would take.
        heal = GameManager.instance.CurrentPlayer.ShieldPoints - GameManager.instance.CurrentPlayer.HealthPoints;
        shield = GameManager.instance.CurrentPlayer.HealthPoints - GameManager.instance.CurrentPlayer.ShieldPoints;
    }
}
