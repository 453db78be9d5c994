/*
 * Hits the opponent for 2, then for a second amount chosen by the opponent's shield, then queues
 * the base finish.
 */
using UnityEngine;

public class ShortArrows : Card
{
    public override void Execute()
    {
        ActionsQueue.instance.AddAction(() => {
            GameManager.instance.HitPlayer(GameManager.instance.CurrentOpponent, 2, false, false);
        });


        // The test uses the shield read while Execute runs, less the first hit's 2, so it passes
        // from shield 4 up; e.g. shield 5 gives 3 ≥ 2 and a fixed second hit of 2.
        if (GameManager.instance.CurrentOpponent.ShieldPoints - 2 >= 2)
        {
            ActionsQueue.instance.AddAction(() => {
                GameManager.instance.HitPlayer(GameManager.instance.CurrentOpponent, 2, false, false);
            });
        }
        else
        {
            ActionsQueue.instance.AddAction(() => {
                // The amount is the shield read when this action runs, after the first hit's
                // action, not the value tested above.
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
        // Shield 4 or more predicts 4. Shield from 2 to 3 predicts the shield itself, e.g. 3 gives
        // 3. Below 2, only the first hit's 2 is predicted.
        if (GameManager.instance.CurrentOpponent.ShieldPoints >= 4)
        {
            damage = 4;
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
