/*
 * Doubles the next effect at once, then queues base Execute.
 */
using UnityEngine;

public class Miracle : Card
{
    public override void Execute()
    {
        GameManager.instance.DoubleNextEffect();
        ActionsQueue.instance.AddAction(delegate { base.Execute(); });
    }
}
