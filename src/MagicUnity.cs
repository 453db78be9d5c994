/*
 * Trades the current player's whole shield for a heal of half of it, rounded down.
 */
using UnityEngine;

public class MagicUnity : Card
{
    public override void Execute()
    {
        // The heal is computed before the shield is zeroed, or it would be 0. For example, a
        // shield of 9 heals 4, and the preview shows shield -9.
        int healAmount = GameManager.instance.CurrentPlayer.ShieldPoints / 2;

        GameManager.instance.CurrentPlayer.ShieldPoints = 0;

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

        heal = GameManager.instance.CurrentPlayer.ShieldPoints / 2;
        shield = -GameManager.instance.CurrentPlayer.ShieldPoints;
    }
}
