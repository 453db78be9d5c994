/*
 * Rolls a twenty-sided die, records the face in LastFlipIndex, plays that face's animation and
 * updates match stats and achievements. In PvP multiplayer the master rolls and sends the face
 * through RPC_SynchFlip. The other client pauses ActionsQueue in Flip and resumes it one second
 * after the RPC arrives. Clicking the die only makes a cosmetic roll.
 */
using Photon.Pun;
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(Animator))]
public class D20Flipper : MonoBehaviourPun, IPointerClickHandler
{
    public int LastFlipIndex { get; private set; }

    public AudioClip flipSound;

    /// <summary>
    /// Set by MaxNextRoll; it forces the next Flip to 20 and is cleared when used.
    /// </summary>
    private bool maxNextRoll = false;

    private int flipsInRaw = 0;

    public void Flip()
    {
        int flipIndex = 0;

        // The forced 20 skips both the random roll and the RPC.
        if (maxNextRoll)
        {
            flipIndex = 20;
            maxNextRoll = false;
        }
        else
        {
            if(Controller.instance.game.type == GameType.PvPMultiplayer)
            {
                if (PhotonNetwork.IsMasterClient)
                {
                    // The int overload of Random.Range excludes the upper bound, giving 1 to 20.
                    flipIndex = Random.Range(1, 21);

                    photonView.RPC("RPC_SynchFlip", RpcTarget.OthersBuffered, (byte)flipIndex);
                }
                else
                {
                    // Pausing holds queued actions until RPC_SynchFlip delivers the master's face
                    // and resumes the queue.
                    ActionsQueue.instance.Pause();
                    return;
                }
            }
            else
            {
                flipIndex = Random.Range(1, 21);
            }
        }

        Animate(flipIndex);

        // A 20 is counted for either player, but the achievement checks player1Stats reaching
        // exactly 2. A 1 fires NeverRainsButPours on each of Player1's 1s, and TimeToQuitGambling
        // at the second.
        if(flipIndex == 20)
        {
            GameManager.instance.matchStatsController.AddTwentyD20();
            if (GameManager.instance.matchStatsController.player1Stats.TwentyWithD20 == 2)
            {
                AchievementsManager.instance.LuckyIsYourMiddleName();
            }
        }
        else if(flipIndex == 1)
        {
            GameManager.instance.matchStatsController.AddOneD20();

            if (GameManager.instance.CurrentPlayer == GameManager.instance.Player1)
            {
                AchievementsManager.instance.NeverRainsButPours();
                if (GameManager.instance.matchStatsController.player1Stats.OneWithD20 == 2)
                {
                    AchievementsManager.instance.TimeToQuitGambling();
                }
            }
        }

        this.LastFlipIndex = flipIndex;

        AddFlipInARaw();

    }

    public void ResetFlipsInARaw()
    {
        this.flipsInRaw = 0;
    }

    /// <summary>
    /// Counts consecutive Player1 rolls of this die; the other dice are reset, so a streak of 5
    /// must be all d20 rolls.
    /// </summary>
    private void AddFlipInARaw()
    {
        if (GameManager.instance.CurrentPlayer == GameManager.instance.Player1)
        {
            flipsInRaw++;
            GameManager.instance.d6Flipper.ResetFlipsInARaw();
            GameManager.instance.coinFlipper.ResetFlipsInARaw();

            if (flipsInRaw == 5)
            {
                AchievementsManager.instance.CheatingAreWe();
            }
        }        
    }

    private void JustFlip()
    {
        int flipIndex = Random.Range(1, 21);

        Animate(flipIndex);

        AddFlipInARaw();
    }

    private void Animate(int flipIndex)
    {
        // The Animator needs triggers named "1" to "20".
        GetComponent<Animator>().SetTrigger(flipIndex.ToString());
        Sounds.instance.GetComponent<AudioSource>().PlayOneShot(flipSound);
    }

    public void MaxNextRoll()
    {
        maxNextRoll = true;
    }

    public void ResetMaxNextRoll()
    {
        maxNextRoll = false;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        JustFlip();
    }

    [PunRPC]
    private void RPC_SynchFlip(byte index)
    {
        LastFlipIndex = index;

        Animate(index);

        AddFlipInARaw();

        // Stats are mirrored here, but no achievements are awarded on this client.
        if(index == 20)
        {
            GameManager.instance.matchStatsController.AddTwentyD20();
        }
        else if(index == 1)
        {
            GameManager.instance.matchStatsController.AddOneD20();
        }

        ActionsQueue.instance.ResumeWithDelay(1f);
    }
}
