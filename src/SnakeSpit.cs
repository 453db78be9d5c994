/*
 * Queues a d6 roll, then a hit on the opponent of LastFlipIndex + 1 read after that roll, then the
 * base action; an index of 3 deals 4. The preview shows a fixed 4 damage.
 */
using UnityEngine;

public class SnakeSpit : Card
{
    public override void Execute()
    {
        ActionsQueue.instance.AddAction(() =>
        {
            GameManager.instance.d6Flipper.Flip(false);
        });

        ActionsQueue.instance.AddAction(() =>
        {
            GameManager.instance.HitPlayer(GameManager.instance.CurrentOpponent,
            GameManager.instance.d6Flipper.LastFlipIndex + 1, false, false);
        });

        ActionsQueue.instance.AddAction(() =>
        {
            base.Execute();
        });
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();

        damage = 4;
    }
}
