/*
 * Mirrors the local player's card plays and double-edge dice effects onto the other client.
 * UseCard sends a hand index, which the receiver looks up in its player2Hand; it moves that card
 * to the centre and executes it. The two double-edge calls run on all clients, and each one queues
 * a dice flip, a heal or hit by the flip result, and currentDoubleEdge's base execution. All of
 * these RPCs are buffered.
 */
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;

public class MultiplayerCardUser : MonoBehaviourPun
{
    [HideInInspector]
    public DoubleEdge currentDoubleEdge;

    public static MultiplayerCardUser instance;
    void Awake()
    {
        instance = this;
    }

    public void UseCard(byte cardIndexInHand)
    {
        // A byte keeps the index in 0–255. With OthersBuffered, the sender does not run this RPC
        // itself.
        photonView.RPC("RPC_UseCard", RpcTarget.OthersBuffered, cardIndexInHand);
    }
    
    [PunRPC]
    private void RPC_UseCard(byte cardIndexInHand)
    {
        // An index past the hand's children is dropped instead of throwing; for example, index 5
        // with a five-card hand returns here.
        if (cardIndexInHand >= GameManager.instance.cardDistributor.player2Hand.childCount)
            return;

        CardController activatedCard = GameManager.instance.cardDistributor.player2Hand.GetChild(cardIndexInHand).
                                                                    GetComponentInChildren<CardController>();
        
        activatedCard.transform.localScale = Vector3.one;

        GameManager.instance.gamePhaseController.ExecutionPhase();

        GameManager.instance.cardHistory.CardUsed(activatedCard.GetComponent<Card>());

        //Play card in centre of the screen        
        activatedCard.transform.SetParent(GameManager.instance.centre);

        activatedCard.MoveTo(GameManager.instance.centre.position);
        
        if(activatedCard.cardSlot)
            Destroy(activatedCard.cardSlot);

        //play card sound
        if (Settings.voiceOn)
            Sounds.instance.audioSource.PlayOneShot(activatedCard.cardSound);

        activatedCard.EnableCardImage();
        
        activatedCard.ExecuteCard();

        activatedCard.enabled = false;
    }

    public void DoubleEdgeD6()
    {
        photonView.RPC("RPC_DamageD6", RpcTarget.AllBuffered);
    }

    public void DoubleEdgeD20()
    {
        photonView.RPC("RPC_HealD20", RpcTarget.AllBuffered);
    }

    [PunRPC]
    private void RPC_HealD20()
    {
        // The actions are queued as delegates, so LastFlipIndex is read when the heal runs, after
        // the flip queued before it, not when the RPC arrives. currentDoubleEdge must be set on
        // each client before the queue reaches the third action.
        ActionsQueue.instance.AddAction(delegate { GameManager.instance.
                                            d20Flipper.Flip(); });

        ActionsQueue.instance.AddAction(delegate { GameManager.instance.HealPlayer(GameManager.instance.CurrentPlayer,
                                                        GameManager.instance.d20Flipper.LastFlipIndex, false, false); });

        ActionsQueue.instance.AddAction(delegate { currentDoubleEdge.BaseExecute(); });
    }

    [PunRPC]
    private void RPC_DamageD6()
    {
        ActionsQueue.instance.AddAction(delegate { GameManager.instance.
                                            d6Flipper.Flip(false); });
        
        // Hits CurrentOpponent by the d6 result, which is read at run time as with the heal.
        ActionsQueue.instance.AddAction(delegate { GameManager.instance.HitPlayer(GameManager.instance.CurrentOpponent, 
                                                GameManager.instance.d6Flipper.LastFlipIndex, false, false); });

        ActionsQueue.instance.AddAction(delegate { currentDoubleEdge.BaseExecute(); });    
    }
}
