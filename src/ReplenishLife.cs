/*
 * Queues two d6 rolls, each followed by a heal of the current player by that roll's LastFlipIndex,
 * then the base action. The preview shows a fixed heal of 6.
 */
using UnityEngine;

public class ReplenishLife : Card
{
    public override void Execute()
    {
        ActionsQueue.instance.AddAction(() =>
        {
            GameManager.instance.d6Flipper.Flip(false);
        });

        ActionsQueue.instance.AddAction(() =>
        {
            // Each heal reads the index inside its queued action, so it sees the roll queued just
            // before it and not the later one.
            GameManager.instance.HealPlayer(GameManager.instance.CurrentPlayer,
                GameManager.instance.d6Flipper.LastFlipIndex, false, false);
        });

        ActionsQueue.instance.AddAction(() =>
        {
            GameManager.instance.d6Flipper.Flip(false);
        });

        ActionsQueue.instance.AddAction(() =>
        {
            GameManager.instance.HealPlayer(GameManager.instance.CurrentPlayer,
                GameManager.instance.d6Flipper.LastFlipIndex, false, false);
        });

        ActionsQueue.instance.AddAction(() =>
        {
            base.Execute();
        });
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();

        heal = 6;
    }
}
