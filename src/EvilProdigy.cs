/*
 * Calls DoubleNextEffect immediately, queuing only the base card step.
 */
using UnityEngine;

public class EvilProdigy : Card
{
    public override void Execute()
    {
        GameManager.instance.DoubleNextEffect();
        ActionsQueue.instance.AddAction(() => { base.Execute(); });
    }
}
