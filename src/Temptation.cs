/*
 * Card decided by a coin flip. It pauses the action queue, queues the outcome check, starts the
 * flip and queues base Execute.
 */
using UnityEngine;

public class Temptation : Card
{
    public override void Execute()
    {
        ActionsQueue.instance.Pause();
        ActionsQueue.instance.AddAction(delegate { TemptationAction(); });
        
        GameManager.instance.coinFlipper.Flip(true, true);
        ActionsQueue.instance.AddAction(delegate { base.Execute(); });
    }
    private void TemptationAction()
    {
        // Because && binds tighter than ||, this heals 5 on index 0 for Demons or index 1 for
        // Wizards. Any other case deals 5 to the card's own player.
        if (GameManager.instance.coinFlipper.LastFlipIndex == 0 && GameManager.instance.CurrentPlayer.side == "Demons" || GameManager.instance.coinFlipper.LastFlipIndex == 1 && GameManager.instance.CurrentPlayer.side == "Wizards")
        {
            GameManager.instance.HealPlayer(GameManager.instance.CurrentPlayer, 5);
        }
        else
        {
            GameManager.instance.HitPlayer(GameManager.instance.CurrentPlayer, 5, true);
        }
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();
        // The estimate counts only the heal outcome.
        heal = 5;
    }
}
