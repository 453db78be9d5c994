/*
 * Lets the user choose between a d6 hit on the opponent and a d20 heal on themselves, shown
 * through the buttons object. In PvE, the Player2 side chooses by its own health. In multiplayer,
 * the card registers itself with MultiplayerCardUser, and HealD20 or DamageD6 hand off there. In
 * other modes, each choice queues a flip, the effect and the base finish locally.
 */
using UnityEngine;

public class DoubleEdge : Card
{
    /// <summary>
    /// This is the choice UI: Execute shows it, and each choice method hides it again.
    /// </summary>
    public GameObject buttons;

    public override void Execute()
    {
        // Player2 in PvE never sees the buttons: above 10 health it deals damage, and at 10 or
        // less it heals, e.g. 11 picks DamageD6 and 10 picks HealD20.
        if ((Controller.instance.game.type == GameType.PvE) && (GameManager.instance.CurrentPlayer == GameManager.instance.Player2))
        {
            if (GameManager.instance.Player2.HealthPoints > 10)
            {
                DamageD6();
            }
            else
            {
                HealD20();
            }
        }
        else
        {
            if (Controller.instance.game.type == GameType.PvPMultiplayer)
            {
                // The card is registered whether or not the buttons are shown below; only
                // Player1's turn shows them.
                MultiplayerCardUser.instance.currentDoubleEdge = this;
                if (GameManager.instance.CurrentPlayer == GameManager.instance.Player1)
                {
                    buttons.SetActive(true);
                }
            }
            else
            {
                buttons.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Lets callers outside the class run the base Card.Execute, since the multiplayer branches of
    /// HealD20 and DamageD6 don't queue it themselves.
    /// </summary>
    public override void BaseExecute()
    {
        base.Execute();
    }

    public void HealD20()
    {
        if (Controller.instance.game.type == GameType.PvPMultiplayer) {
            buttons.SetActive(false);
            MultiplayerCardUser.instance.DoubleEdgeD20();
        }
        else {
            ActionsQueue.instance.AddAction(() => {
                GameManager.instance.d20Flipper.Flip();
            });

            ActionsQueue.instance.AddAction(() => {
                GameManager.instance.HealPlayer(GameManager.instance.CurrentPlayer, GameManager.instance.d20Flipper.LastFlipIndex, false, false);
            });

            ActionsQueue.instance.AddAction(() => {
                base.Execute();
            });

            buttons.SetActive(false);
        }
    }

    public void DamageD6()
    {
        if (Controller.instance.game.type == GameType.PvPMultiplayer) {
            buttons.SetActive(false);
            MultiplayerCardUser.instance.DoubleEdgeD6();
        }
        else {
            ActionsQueue.instance.AddAction(() => {
                GameManager.instance.d6Flipper.Flip(false);
            });

            ActionsQueue.instance.AddAction(() => {
                GameManager.instance.HitPlayer(GameManager.instance.CurrentOpponent, GameManager.instance.d6Flipper.LastFlipIndex, false, false);
            });

            ActionsQueue.instance.AddAction(() => {
                base.Execute();
            });

            buttons.SetActive(false);
        }
    }

    public override void GetPotentialCardStats()
    {
        base.GetPotentialCardStats();
        damage = 3;
        heal = 10;
    }

}
