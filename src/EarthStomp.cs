/*
 * Pauses the action queue, queues a hit on the opponent equal to the player's whole shield, starts
 * a coin flip, then queues the base action. BaseExecute runs Card's own Execute without these
 * effects.
 */
using UnityEngine;

public class EarthStomp : Card
{
    public override void Execute()
    {
        ActionsQueue.instance.Pause();

        ActionsQueue.instance.AddAction(() =>
        {
            GameManager.instance.HitPlayer(GameManager.instance.CurrentOpponent,
                        GameManager.instance.CurrentPlayer.ShieldPoints, false, false);
        });

        GameManager.instance.coinFlipper.Flip(true, false);

        ActionsQueue.instance.AddAction(() =>
        {
            base.Execute();
        });
    }

    public override void BaseExecute()
    {
        base.Execute();
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();

        damage = GameManager.instance.CurrentPlayer.ShieldPoints;
    }
}
