/*
 * Rolls a d6 at once, then queues BlackMonkAction, which picks follow-up steps from that roll and
 * queues the base card finish after them. A 6 adds a d20 flip and hits the opponent for the d20
 * result. A 1 adds two more d6 flip and hit pairs. Any other face hits the opponent for the first
 * roll itself.
 */
using UnityEngine;

public class BlackMonk : Card
{
    public override void Execute()
    {
        ActionsQueue.instance.Pause();

        // This flip is called directly, not queued, so its result is already in LastFlipIndex when
        // the queued BlackMonkAction reads it.
        GameManager.instance.d6Flipper.Flip(true);

        ActionsQueue.instance.AddAction(() => {
            BlackMonkAction();
        });
    }

    private void BlackMonkAction()
    {
        if (GameManager.instance.d6Flipper.LastFlipIndex == 6)
        {
            ActionsQueue.instance.AddAction(() => {
                GameManager.instance.d20Flipper.Flip();
            });

            ActionsQueue.instance.AddAction(() => {
                GameManager.instance.HitPlayer(GameManager.instance.CurrentOpponent, GameManager.instance.d20Flipper.LastFlipIndex, false, false);
            });
        }
        else if (GameManager.instance.d6Flipper.LastFlipIndex == 1)
        {
            // A roll of 1 deals no damage itself; it is replaced by two fresh d6 rolls, and each
            // hit uses the flip queued right before it, e.g. 3 then 5 deal 3 and 5.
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
        }
        else
        {
            ActionsQueue.instance.AddAction(() => {
                GameManager.instance.HitPlayer(GameManager.instance.CurrentOpponent, GameManager.instance.d6Flipper.LastFlipIndex, false, false);
            });
        }

        // This is added after whichever branch steps were queued above, so the finish comes after
        // the last hit.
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
