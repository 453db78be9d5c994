/*
 * Rolls the d6 and hits the opponent by its result with an extra true flag, queued after the flip
 * so the hit reads the new roll; the estimate is a fixed 3.
 */
using UnityEngine;

public class ChainLightning : Card
{
    public override void Execute()
    {
        ActionsQueue.instance.AddAction(() => { GameManager.instance.d6Flipper.Flip(); });
        ActionsQueue.instance.AddAction(() => { GameManager.instance.HitPlayer(GameManager.instance.CurrentOpponent, GameManager.instance.d6Flipper.LastFlipIndex, true); });
        ActionsQueue.instance.AddAction(() => { base.Execute(); });
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();
        damage = 3;
    }
}
