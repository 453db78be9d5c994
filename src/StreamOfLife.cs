/*
 * Heals the current player by their whole shield value, read when the action runs, and reports
 * that shield as its estimated healing.
 */
using UnityEngine;

public class StreamOfLife : Card
{
    public override void Execute()
    {
        ActionsQueue.instance.AddAction(() => { GameManager.instance.HealPlayer(GameManager.instance.CurrentPlayer, GameManager.instance.CurrentPlayer.ShieldPoints); });
        ActionsQueue.instance.AddAction(() => { base.Execute(); });
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();
        heal = GameManager.instance.CurrentPlayer.ShieldPoints;
    }
}
