/*
 * Runs the coin toss whose face decides whether queued actions go on for the current player: face
 * 0 wins for a "Demons" side and face 1 for a "Wizards" side. Flip rolls or forces a face and
 * animates it. With instantFlip set, it either resumes ActionsQueue or replaces the queued actions
 * with a failure animation, then records match stats and achievements. In PvP multiplayer only the
 * master client rolls; it sends the face to RPC_SynchFlip, which the other client runs in place of
 * Flip. JustFlip is a click-only roll.
 */
using Photon.Pun;
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(Animator))]
public class CoinFlipper : MonoBehaviourPun, IPointerClickHandler
{
    /// <summary>
    /// Face of the most recent Flip or synced roll; JustFlip does not change it.
    /// </summary>
    public int LastFlipIndex { get; private set; }

    public AudioClip flipSound;

    /// <summary>
    /// One-shot flags set by WinNextFlip and SecondChance, cleared once the roll that uses them is
    /// done.
    /// </summary>
    private bool winFlip = false;
    private bool secondChance = false;
    private bool waiting;

    /// <summary>
    /// Counts consecutive Player1 rolls of this coin; a roll of either other die resets it.
    /// </summary>
    private int flipsInRaw = 0;


    /// <summary>
    /// instantFlip makes this roll resume or cut the ActionsQueue itself; noFail makes every face
    /// resume it.
    /// </summary>
    public  void Flip(bool instantFlip = false, bool noFail = false)
    {
        int flipIndex = 0;

        // A forced win sets the current side's winning face locally, with no random roll and no
        // RPC; any side other than "Demons" gets face 1.
        if (winFlip)
        {
            if (GameManager.instance.CurrentPlayer.side == "Demons") flipIndex = 0;
                else flipIndex = 1;

            winFlip = false;
        }
        else
        {
        

            // Only the master rolls, and the buffered RPC also reaches clients that join later. A
            // non-master returns here and gets its result through RPC_SynchFlip.
            if (Controller.instance.game.type == GameType.PvPMultiplayer)
            {
                if (PhotonNetwork.IsMasterClient)
                {
                    flipIndex = Random.Range(0, 2);

                    photonView.RPC("RPC_SynchFlip", RpcTarget.OthersBuffered, (byte)flipIndex, instantFlip, noFail);
                }
                else
                {
                    return;
                }
            }
            else
            {
                // The int overload of Random.Range excludes the upper bound, so this gives 0 or 1.
                flipIndex = Random.Range(0, 2);
            }
        }

            if (instantFlip)
            {
                Animate(flipIndex);

                if ((GameManager.instance.CurrentPlayer.side == "Demons" && flipIndex == 0) || (GameManager.instance.CurrentPlayer.side == "Wizards" && flipIndex == 1) || noFail)
                {
                    ActionsQueue.instance.ResumeWithDelay(0.5f);
                }
                else
                {
                    // While a second chance is pending, a lost roll neither resumes nor clears the
                    // queue here; the block below rerolls and decides instead.
                    if (!secondChance && !noFail)
                    {
                        // Clearing drops the rest of the queued actions, so only the failure
                        // animation runs once the queue resumes.
                        ActionsQueue.instance.Clear();
                        ActionsQueue.instance.AddAction(
                            () => GameManager.instance.animationsManager.AnimateFailure(GameManager.instance.CurrentPlayer)
                            );
                        ActionsQueue.instance.ResumeWithDelay(0.5f);
                    }
                }
            }
            else
            {
                Animate(flipIndex);
            }

        // Rerolls only when the first face lost; a win leaves flipIndex as it is. The reroll's
        // face is final and is the one used for stats and LastFlipIndex.
        if (secondChance)
        {
            if ((GameManager.instance.CurrentPlayer.side == "Demons" && flipIndex == 1) ||
               (GameManager.instance.CurrentPlayer.side == "Wizards" && flipIndex == 0))
            {


                if (Controller.instance.game.type == GameType.PvPMultiplayer)
                {
                    if (PhotonNetwork.IsMasterClient)
                    {
                        flipIndex = Random.Range(0, 2);
                        photonView.RPC("RPC_SynchFlip", RpcTarget.OthersBuffered, (byte)flipIndex, instantFlip, noFail);
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    flipIndex = Random.Range(0, 2);
                }

                if (instantFlip)
                {
                    Animate(flipIndex);

                    if ((GameManager.instance.CurrentPlayer.side == "Demons" && flipIndex == 0) || (GameManager.instance.CurrentPlayer.side == "Wizards" && flipIndex == 1) || noFail)
                    {
                        ActionsQueue.instance.ResumeWithDelay(0.5f);
                    }
                    else
                    {
                        ActionsQueue.instance.Clear();
                        ActionsQueue.instance.AddAction(
                            () => GameManager.instance.animationsManager.AnimateFailure(GameManager.instance.CurrentPlayer)
                            );
                        ActionsQueue.instance.ResumeWithDelay(0.5f);
                    }
                }


                else
                {
                    Animate(flipIndex);
                }
            }
        }
       


            // Stats and achievements read player1Stats whichever player is current, and each
            // achievement fires only when its count is exactly 4. A side string other than
            // "Demons" or "Wizards" counts every face as lost.
            if ((GameManager.instance.CurrentPlayer.side == "Demons" && flipIndex == 0) || 
                (GameManager.instance.CurrentPlayer.side == "Wizards" && flipIndex == 1))
            {
                GameManager.instance.matchStatsController.AddWonCoin();
                if (GameManager.instance.matchStatsController.player1Stats.CoinsWon == 4)
                {
                    AchievementsManager.instance.SixLeafClover();
                }
            }
            else
            {
                GameManager.instance.matchStatsController.AddLostCoin();
                if (GameManager.instance.matchStatsController.player1Stats.CoinsLost == 4)
                {
                    AchievementsManager.instance.NoLeafClover();
                }
            }

        secondChance = false;
        this.LastFlipIndex = flipIndex;
        AddFlipInARaw();
    }

    /// <summary>
    /// A cosmetic roll from a click: it animates and counts toward the streak, but it sets no
    /// LastFlipIndex, stats or queue state.
    /// </summary>
    private void JustFlip()
    {
        int flipIndex = Random.Range(0, 2);

        Animate(flipIndex);

        AddFlipInARaw();
    }

    /// <summary>
    /// Faces other than 0 and 1 set no trigger but still play the sound, which goes through the
    /// AudioSource on Sounds.instance.
    /// </summary>
    private void Animate(int flipIndex)
    {
        if (flipIndex == 0)
        {
            GetComponent<Animator>().SetTrigger("Demons");
        }
        else if (flipIndex == 1)
        {
            GetComponent<Animator>().SetTrigger("Wizards");
        }

        Sounds.instance.GetComponent<AudioSource>().PlayOneShot(flipSound);
    }

    

    public void WinNextFlip()
    {
        this.winFlip = true;
    }

    public void SecondChance()
    {
        this.secondChance = true;
    }

    public void ResetWinNextFlip()
    {
        winFlip = false;
    }

    public void ResetSecondChance()
    {
        this.secondChance = false;
    }

    public void ResetFlipsInARaw()
    {
        this.flipsInRaw = 0;
    }

    /// <summary>
    /// Only rolls made on Player1's turn count. Each roll resets the other two dice, so the streak
    /// must be rolls of this coin in a row; for example, four coin rolls followed by a d6 roll put
    /// the coin back at 0. The achievement fires at exactly 5.
    /// </summary>
    private void AddFlipInARaw()
    {
        if (GameManager.instance.CurrentPlayer == GameManager.instance.Player1)
        {
            flipsInRaw++;
            GameManager.instance.d6Flipper.ResetFlipsInARaw();
            GameManager.instance.d20Flipper.ResetFlipsInARaw();

            if (flipsInRaw == 5)
            {
                AchievementsManager.instance.CheatingAreWe();
            }
        }
    }

    /// <summary>
    /// A click makes a cosmetic roll, unless waiting is set; then the click clears the flag and
    /// performs the real Flip.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (!waiting)
        {
            JustFlip();
        }
        else
        {
            waiting = false;
            Flip();
        }
    }

    /// <summary>
    /// Applies the master's face on the other client. Unlike Flip, a lost instant roll here also
    /// queues the last used card's BaseExecute after the failure animation.
    /// </summary>
    [PunRPC]
    private void RPC_SynchFlip(byte index, bool instantFlip, bool noFail)
    {
        LastFlipIndex = index;

        if (instantFlip)
        {
            Animate(index);

            if ((GameManager.instance.CurrentPlayer.side == "Demons" && index == 0) ||
                       (GameManager.instance.CurrentPlayer.side == "Wizards" && index == 1) || noFail)
            {
                ActionsQueue.instance.ResumeWithDelay(0.5f);
            }
            else
            {
                // secondChance is this client's own flag; while it is set, a loss waits for the
                // reroll's RPC.
                if (!secondChance && !noFail)
                {
                    ActionsQueue.instance.Clear();
                    ActionsQueue.instance.AddAction(
                        () => GameManager.instance.animationsManager.AnimateFailure(GameManager.instance.CurrentPlayer)
                        );
                    ActionsQueue.instance.AddAction(
                        () => GameManager.instance.cardHistory.LastUsedCard().BaseExecute()
                        );
                    ActionsQueue.instance.ResumeWithDelay(0.5f);
                }
            }
        }
        else
        {
            Animate(index);
        }

        AddFlipInARaw();



        if ((GameManager.instance.CurrentPlayer.side == "Demons" && index == 0) ||
                (GameManager.instance.CurrentPlayer.side == "Wizards" && index == 1))
               {
                   GameManager.instance.matchStatsController.AddWonCoin();
                   if (GameManager.instance.matchStatsController.player1Stats.CoinsWon == 4)
                   {
                       AchievementsManager.instance.SixLeafClover();
                   }
               }
        // A lost flip that a second chance rerolls is counted with the reroll's result, as the master does.
        else if (!secondChance)
        {
            GameManager.instance.matchStatsController.AddLostCoin();
            if (GameManager.instance.matchStatsController.player1Stats.CoinsLost == 4)
            {
                AchievementsManager.instance.NoLeafClover();
            }
        }


        // Cleared after every synced roll. If the first RPC lost under a second chance, the
        // reroll's RPC arrives with the flag false, so a second loss queues the failure and is
        // counted.
        secondChance = false;
    }
}
