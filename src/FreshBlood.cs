/*
 * Heals the current player by half their own shield, rounded down by integer division (7 gives 3),
 * and uses the same value as the estimate.
 */
using UnityEngine;

public class FreshBlood : Card
{
    public override void Execute()
    {
        ActionsQueue.instance.AddAction(() => { GameManager.instance.HealPlayer(GameManager.instance.CurrentPlayer, GameManager.instance.CurrentPlayer.ShieldPoints / 2); });
        ActionsQueue.instance.AddAction(() => { base.Execute(); });
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();
        heal = GameManager.instance.CurrentPlayer.ShieldPoints / 2;
    }
}
