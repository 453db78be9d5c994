/*
 * Turns on doubled execution at once, then queues the card's base action.
 */
using UnityEngine;

public class MagicMirror : Card
{
    public override void Execute()
    {
        GameManager.instance.ExecutionDoubled = true;

        ActionsQueue.instance.AddAction(() =>
        {
            base.Execute();
        });
    }
}
