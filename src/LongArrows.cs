/*
 * Hits the opponent for 2, then for a second amount chosen by the opponent's shield, then queues
 * the base finish.
 */
using UnityEngine;

public class LongArrows : Card
{
    public override void Execute()
    {
        ActionsQueue.instance.AddAction(() => {
            GameManager.instance.HitPlayer(GameManager.instance.CurrentOpponent, 2, false, false);
        });


        // The test uses the shield read while Execute runs, less the 2 of the first hit, so it
        // passes from shield 6 up; e.g. shield 7 gives 5 ≥ 4 and a fixed second hit of 4.
        if (GameManager.instance.CurrentOpponent.ShieldPoints - 2 >= 4)
        {
            ActionsQueue.instance.AddAction(() => {
                GameManager.instance.HitPlayer(GameManager.instance.CurrentOpponent, 4, false, false);
            });
        }
        else
        {
            ActionsQueue.instance.AddAction(() => {
                // Here the amount is the shield value read when this action runs, after the first
                // hit's action, not the value tested above.
                GameManager.instance.HitPlayer(GameManager.instance.CurrentOpponent, GameManager.instance.CurrentOpponent.ShieldPoints, false, false);
            });
        }

        ActionsQueue.instance.AddAction(() => {
            base.Execute();
        });
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();
        // Shield 6 or more predicts 2 + 4. Shield from 2 to 5 predicts the shield itself, e.g. 4
        // gives 4. Below 2, only the first hit's 2 is predicted.
        if (GameManager.instance.CurrentOpponent.ShieldPoints >= 6)
        {
            damage = 6;
        }
        else if (GameManager.instance.CurrentOpponent.ShieldPoints >= 2)
        {
            damage = GameManager.instance.CurrentOpponent.ShieldPoints;
        }
        else
        {
            damage = 2;
        }
    }
}
