/*
 * Card that queues a d6 flip, a hit on the current opponent for the flipper's LastFlipIndex (read
 * when that action runs), and then base Execute. The estimate is fixed at 3 damage.
 */
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;

public class SeekingBolt : Card
{
	public override void Execute()
    {
        ActionsQueue.instance.AddAction(delegate { GameManager.instance.d6Flipper.Flip(); });
        ActionsQueue.instance.AddAction(delegate { GameManager.instance.HitPlayer(GameManager.instance.CurrentOpponent, GameManager.instance.d6Flipper.LastFlipIndex, true); });
        ActionsQueue.instance.AddAction(delegate { base.Execute(); });
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();
        damage = 3;
    }
}
