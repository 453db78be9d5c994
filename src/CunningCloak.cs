/*
 * Swaps shield points between the current player and the opponent immediately, queuing only the
 * base card step.
 */
using UnityEngine;

public class CunningCloak : Card
{
    public override void Execute()
    {
        int temp = GameManager.instance.CurrentPlayer.ShieldPoints;
        GameManager.instance.CurrentPlayer.ShieldPoints = GameManager.instance.CurrentOpponent.ShieldPoints;
        GameManager.instance.CurrentOpponent.ShieldPoints = temp;
        ActionsQueue.instance.AddAction(() => { base.Execute(); });
    }

    /// <summary>
    /// The estimate is the opponent's shield minus one's own: 7 against 2 gives 5, and it is
    /// negative when one's own is higher.
    /// </summary>
    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();
        shield = GameManager.instance.CurrentOpponent.ShieldPoints - GameManager.instance.CurrentPlayer.ShieldPoints;
    }
}
