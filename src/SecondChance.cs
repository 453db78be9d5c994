/*
 * Calls the coin flipper's SecondChance at once, then queues the base action.
 */
using UnityEngine;

public class SecondChance : Card
{
    public override void Execute()
    {
        GameManager.instance.coinFlipper.SecondChance();

        ActionsQueue.instance.AddAction(() =>
        {
            base.Execute();
        });
    }
}
