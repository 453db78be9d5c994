/*
 * Swaps health between the current player and the opponent. Both the damage and heal estimates are
 * the opponent's health minus one's own: 12 against 3 gives 9, and the value is negative when
 * one's own is higher.
 */
using UnityEngine;

public class VampiresTouch : Card
{
    public override void Execute()
    {
        // Pauses the queue, queues the swap, starts the coin flip directly, then queues the base
        // card step.
        ActionsQueue.instance.Pause();
        ActionsQueue.instance.AddAction(() => { SwapLives(); }); 
        GameManager.instance.coinFlipper.Flip(true);
        ActionsQueue.instance.AddAction(() => { base.Execute(); });
    }

    public override void BaseExecute()
    {
        base.Execute();
    }

    void SwapLives()
    {
        int temp = GameManager.instance.CurrentPlayer.HealthPoints;
        GameManager.instance.CurrentPlayer.HealthPoints = GameManager.instance.CurrentOpponent.HealthPoints;
        GameManager.instance.CurrentOpponent.HealthPoints = temp;
        // Fires after the swap when Player1 is at maximum health and Player2 at 1, whichever of
        // them is current.
        if (GameManager.instance.Player1.HealthPoints == GameManager.instance.MaxHealth && GameManager.instance.Player2.HealthPoints == 1)
        {
            AchievementsManager.instance.TrueDemonsLuck();
        }
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();
        damage = GameManager.instance.CurrentOpponent.HealthPoints - GameManager.instance.CurrentPlayer.HealthPoints;
        heal = damage;
    }
}
