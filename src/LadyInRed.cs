/*
 * Sets the d20's next roll to its maximum at once, then queues the base action.
 */
using UnityEngine;

public class LadyInRed : Card
{
    public override void Execute()
    {
        GameManager.instance.d20Flipper.MaxNextRoll();

        ActionsQueue.instance.AddAction(() =>
        {
            base.Execute();
        });

    }
}
