/*
 * Queues three d6 flip and hit pairs, the first two against the current opponent and the last
 * against the current player, then queues the base card finish. Each hit reads
 * d6Flipper.LastFlipIndex when its action runs, not when it is queued, so each hit uses the flip
 * queued just before it.
 */
using UnityEngine;

public class Armagedone : Card
{
    public override void Execute()
    {
        ActionsQueue.instance.AddAction(() => {
            GameManager.instance.d6Flipper.Flip(false);
        });

        ActionsQueue.instance.AddAction(() => {
            GameManager.instance.HitPlayer(GameManager.instance.CurrentOpponent, GameManager.instance.d6Flipper.LastFlipIndex, true);
        });

        ActionsQueue.instance.AddAction(() => {
            GameManager.instance.d6Flipper.Flip(false);
        });

        ActionsQueue.instance.AddAction(() => {
            GameManager.instance.HitPlayer(GameManager.instance.CurrentOpponent, GameManager.instance.d6Flipper.LastFlipIndex, true);
        });

        ActionsQueue.instance.AddAction(() => {
            GameManager.instance.d6Flipper.Flip(false);
        });

        // Unlike the two earlier hits, this one targets CurrentPlayer, so the card's user takes
        // the third roll.
        ActionsQueue.instance.AddAction(() => {
            GameManager.instance.HitPlayer(GameManager.instance.CurrentPlayer, GameManager.instance.d6Flipper.LastFlipIndex, true);
        });

        ActionsQueue.instance.AddAction(() => {
            base.Execute();
        });
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();
        damage = 6;
    }
}
