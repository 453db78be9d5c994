/*
 * Pauses the queue, then queues a d20 roll and a heal of the current player by that roll's
 * LastFlipIndex. It then starts a coin flip and queues the base action; the preview shows a fixed
 * heal of 10.
 */
using UnityEngine;

public class HealingWave : Card
{
    public override void Execute()
    {
        ActionsQueue.instance.Pause();

        ActionsQueue.instance.AddAction(() =>
        {
            GameManager.instance.d20Flipper.Flip();
        });

        ActionsQueue.instance.AddAction(() =>
        {
            // The index is read inside the queued action, so it is the result of the roll queued
            // just before.
            GameManager.instance.HealPlayer(GameManager.instance.CurrentPlayer,
                GameManager.instance.d20Flipper.LastFlipIndex, false, false);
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

        heal = 10;
    }
}
