/*
 * Pauses the queue, queues doubling of the next effect, starts a coin flip and queues the base
 * action. BaseExecute calls Card's Execute directly.
 */
using UnityEngine;

public class LuckBringer : Card
{
    public override void Execute()
    {
        ActionsQueue.instance.Pause();

        ActionsQueue.instance.AddAction(() =>
        {
            GameManager.instance.DoubleNextEffect();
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
}
