/*
 * Rolls the d20 and hits the opponent by the result, queued after the flip so the hit reads the
 * fresh roll; the estimate is a fixed 10.
 */
using UnityEngine;

public class DragonsBreath : Card
{
    public override void Execute()
    {
        ActionsQueue.instance.AddAction(() => { GameManager.instance.d20Flipper.Flip(); });
        ActionsQueue.instance.AddAction(() => { GameManager.instance.HitPlayer(GameManager.instance.CurrentOpponent, GameManager.instance.d20Flipper.LastFlipIndex); });
        ActionsQueue.instance.AddAction(() => { base.Execute(); });
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();
        damage = 10;
    }
}
