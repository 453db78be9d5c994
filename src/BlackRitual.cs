/*
 * Rolls the d20 and heals the current player by its result, queued after the flip so the heal
 * reads the new LastFlipIndex; the estimate is a fixed 10.
 */
using UnityEngine;

public class BlackRitual : Card
{
    public override void Execute()
    {
        ActionsQueue.instance.AddAction(() => { GameManager.instance.d20Flipper.Flip(); });
        ActionsQueue.instance.AddAction(() => { GameManager.instance.HealPlayer(GameManager.instance.CurrentPlayer, GameManager.instance.d20Flipper.LastFlipIndex); });
        ActionsQueue.instance.AddAction(() => { base.Execute(); });
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();
        heal = 10;
    }
}
