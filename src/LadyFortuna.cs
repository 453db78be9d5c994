/*
 * Makes the coin flipper's next flip a win at once, then queues the base action.
 */
using UnityEngine;

public class LadyFortuna : Card
{
    public override void Execute()
    {
        GameManager.instance.coinFlipper.WinNextFlip();

        ActionsQueue.instance.AddAction(() =>
        {
            base.Execute();
        });
    }
}
