/*
 * Queues three d6 flip and hit pairs against the current opponent, each hit using the roll of the
 * flip queued just before it. It then flips the coin directly and queues the base card finish.
 * BaseExecute exposes the base Card.Execute so code outside the class can run the finish.
 */
using UnityEngine;

public class DarkMessiah : Card
{
    public override void Execute()
    {
        ActionsQueue.instance.Pause();

        ActionsQueue.instance.AddAction(() => {
            GameManager.instance.d6Flipper.Flip(false);
        });

        ActionsQueue.instance.AddAction(() => {
            GameManager.instance.HitPlayer(GameManager.instance.CurrentOpponent, GameManager.instance.d6Flipper.LastFlipIndex, false, false);
        });

        ActionsQueue.instance.AddAction(() => {
            GameManager.instance.d6Flipper.Flip(false);
        });

        ActionsQueue.instance.AddAction(() => {
            GameManager.instance.HitPlayer(GameManager.instance.CurrentOpponent, GameManager.instance.d6Flipper.LastFlipIndex, false, false);
        });

        ActionsQueue.instance.AddAction(() => {
            GameManager.instance.d6Flipper.Flip(false);
        });

        ActionsQueue.instance.AddAction(() => {
            GameManager.instance.HitPlayer(GameManager.instance.CurrentOpponent, GameManager.instance.d6Flipper.LastFlipIndex, false, false);
        });

        // The coin flip is called directly while Execute runs rather than queued, unlike the rolls
        // above.
        GameManager.instance.coinFlipper.Flip(true, false);

        ActionsQueue.instance.AddAction(() => {
            base.Execute();
        });
    }

    public override void BaseExecute()
    {
        base.Execute();
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();
        damage = 9;
    }
}
