/*
 * Sets both players' shields to the integer mean of the two, e.g. 10 and 4 give 7, at once, then
 * queues the base finish.
 */
using UnityEngine;

public class MagicBalance : Card
{
    public override void Execute()
    {
        int average = (GameManager.instance.CurrentPlayer.ShieldPoints + GameManager.instance.CurrentOpponent.ShieldPoints) / 2;

        GameManager.instance.CurrentPlayer.ShieldPoints = average;
        GameManager.instance.CurrentOpponent.ShieldPoints = average;

        ActionsQueue.instance.AddAction(() => {
            base.Execute();
        });
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();

        damage = GameManager.instance.CurrentOpponent.ShieldPoints - (GameManager.instance.CurrentPlayer.ShieldPoints + GameManager.instance.CurrentOpponent.ShieldPoints) / 2;
        // With own shield 10 and opponent shield 4 the mean is 7, so damage is 4 - 7 = -3 and
        // shield is 10 - 7 = 3.
        shield = GameManager.instance.CurrentPlayer.ShieldPoints - (GameManager.instance.CurrentPlayer.ShieldPoints + GameManager.instance.CurrentOpponent.ShieldPoints) / 2;
    }
}
