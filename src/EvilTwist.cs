/*
 * Hits the opponent, with an extra true flag, for half their shield rounded down by integer
 * division, so 5 gives 2; the estimate uses the same formula.
 */
using UnityEngine;

public class EvilTwist : Card
{
    public override void Execute()
    {
        ActionsQueue.instance.AddAction(() => { GameManager.instance.HitPlayer(GameManager.instance.CurrentOpponent, GameManager.instance.CurrentOpponent.ShieldPoints / 2, true); });
        ActionsQueue.instance.AddAction(() => { base.Execute(); });
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();
        damage = GameManager.instance.CurrentOpponent.ShieldPoints / 2;
    }
}
