/*
 * Sets the d6's next roll to its maximum at once, then queues the base action.
 */
using UnityEngine;

public class ManInBlack : Card
{
    public override void Execute()
    {
        GameManager.instance.d6Flipper.MaxNextRoll();

        ActionsQueue.instance.AddAction(() =>
        {
            base.Execute();
        });

    }
}
