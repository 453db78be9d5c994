/*
 * Rolls a six-sided die the same way as D20Flipper, with an optional instantFlip that makes the
 * roll resume ActionsQueue after one second. Faces rolled by the master reach the other client
 * through RPC_SynchFlip, which resumes the queue that the non-master paused in Flip.
 */
using Photon.Pun;
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(Animator))]
public class D6Flipper : MonoBehaviourPun, IPointerClickHandler
{
    public int LastFlipIndex { get; private set; }

    public AudioClip flipSound;

    /// <summary>
    /// Set by MaxNextRoll; it forces a 6 on the next Flip without rolling or sending an RPC.
    /// </summary>
    private bool maxNextRoll = false;

    private int flipsInRaw = 0;

    public void Flip(bool instantFlip = false)
    {
        int flipIndex = 0;

        if (maxNextRoll)
        {
            flipIndex = 6;
            maxNextRoll = false;
        }
        else
        {
            if (Controller.instance.game.type == GameType.PvPMultiplayer)
            {
                if (PhotonNetwork.IsMasterClient)
                {
                    // Gives 1 to 6, because the int overload of Random.Range excludes 7.
                    flipIndex = Random.Range(1, 7);

                    photonView.RPC("RPC_SynchFlip", RpcTarget.OthersBuffered, (byte)flipIndex, instantFlip);
                }
                else
                {
                    // The queue stays paused until the master's RPC arrives and resumes it.
                    ActionsQueue.instance.Pause();
                    return;
                }
            }
            else
            {
                flipIndex = Random.Range(1, 7);
            }
        }
        // Without instantFlip, only the animation plays and the queue is not resumed here.
        if (instantFlip)
        {
            Animate(flipIndex);
            ActionsQueue.instance.ResumeWithDelay(1f);
        }
        else
        {
            Animate(flipIndex);
        }
        
        // Only a 1 can award an achievement here, when player1Stats.OneWithD6 is exactly 2; sixes
        // are only counted.
        if (flipIndex == 6)
        {
            GameManager.instance.matchStatsController.AddSixD6();
        }
        else if (flipIndex == 1)
        {
            GameManager.instance.matchStatsController.AddOneD6();
            if (GameManager.instance.matchStatsController.player1Stats.OneWithD6 == 2)
            {
                AchievementsManager.instance.HardestCheese();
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
    /// Public, so callers outside this class can also add to the streak. Each call on Player1's
    /// turn resets the coin and d20 streaks.
    /// </summary>
    public void AddFlipInARaw()
    {
        if (GameManager.instance.CurrentPlayer == GameManager.instance.Player1)
        {
            flipsInRaw++;
            GameManager.instance.d20Flipper.ResetFlipsInARaw();
            GameManager.instance.coinFlipper.ResetFlipsInARaw();

            if (flipsInRaw == 5)
            {
                AchievementsManager.instance.CheatingAreWe();
            }
        }
    }

    private void JustFlip()
    {
        int flipIndex = Random.Range(1, 7);

        Animate(flipIndex);

        AddFlipInARaw();
    }

    private void Animate(int flipIndex)
    {
        // The Animator needs triggers named "1" to "6".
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
    private void RPC_SynchFlip(byte index, bool instantFlip)
    {
        LastFlipIndex = index;

        Animate(index);

        AddFlipInARaw();

        if (index == 6)
        {
            GameManager.instance.matchStatsController.AddSixD6();
        }
        else if (index == 1)
        {
            GameManager.instance.matchStatsController.AddOneD6();
        }

        // Resumes whether or not instantFlip was set.
        ActionsQueue.instance.ResumeWithDelay(1f);

    }
}
