/*
 * Hits the opponent for 2, then keeps flipping the coin. Each result of 1 doubles the damage field
 * and hits again. Any other result plays the failure animation and queues the base finish. Two
 * successes followed by a miss deal 2 + 4 + 8 = 14.
 */
using UnityEngine;

public class FibonaciusChain : Card
{
    public override void Execute()
    {
        // Damage is reset here, so a predicted value or an earlier chain doesn't carry into the
        // first hit.
        damage = 2;

        ActionsQueue.instance.AddAction(() => {
            // The lambda reads the damage field when it runs, not when it is queued.
            GameManager.instance.HitPlayer(GameManager.instance.CurrentOpponent, damage, false, false);
        });

        ActionsQueue.instance.AddAction(() => {
            GameManager.instance.coinFlipper.Flip(true, true);
        });

        ActionsQueue.instance.AddAction(() => {
            FibonaciusChainAction();
        });
    }

    private void DoubleDamage()
    {
        damage *= 2;
    }

    private void FibonaciusChainAction()
    {
        // Each pass queues its own successor, so the chain has no fixed length and ends only on a
        // flip other than 1.
        if (GameManager.instance.coinFlipper.LastFlipIndex == 1)
        {
            DoubleDamage();

            ActionsQueue.instance.AddAction(() => {
                GameManager.instance.HitPlayer(GameManager.instance.CurrentOpponent, damage, false, false);
            });

            ActionsQueue.instance.AddAction(() => {
                GameManager.instance.coinFlipper.Flip(true, true);
            });

            ActionsQueue.instance.AddAction(() => {
                FibonaciusChainAction();
            });
        }
        else
        {
            ActionsQueue.instance.AddAction(() => {
                GameManager.instance.animationsManager.AnimateFailure(GameManager.instance.CurrentPlayer);
            });

            ActionsQueue.instance.AddAction(() => {
                base.Execute();
            });
        }
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();
        damage = 4;
    }
}
