/*
 * Hits the opponent twice, each for a separate d6 roll, and estimates 6 damage.
 */
using UnityEngine;

public class LavaSpit : Card
{
    public override void Execute()
    {
        // The queue is paused before anything is added. The coin flip starts directly, not through
        // the queue, after the four roll and hit actions are queued.
        ActionsQueue.instance.Pause();
        ActionsQueue.instance.AddAction(() => { GameManager.instance.d6Flipper.Flip(); });
        ActionsQueue.instance.AddAction(() => { GameManager.instance.HitPlayer(GameManager.instance.CurrentOpponent, GameManager.instance.d6Flipper.LastFlipIndex); });
        ActionsQueue.instance.AddAction(() => { GameManager.instance.d6Flipper.Flip(); });
        ActionsQueue.instance.AddAction(() => { GameManager.instance.HitPlayer(GameManager.instance.CurrentOpponent, GameManager.instance.d6Flipper.LastFlipIndex); });
        GameManager.instance.coinFlipper.Flip(true);
        ActionsQueue.instance.AddAction(() => { base.Execute(); });
    }

    /// <summary>
    /// Runs the base card step directly, bypassing this class's Execute override.
    /// </summary>
    public override void BaseExecute()
    {
        base.Execute();
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();
        damage = 6;
    }
}
