/*
 * Builds one player's deck and deals from it. PrepairDeck instantiates an inactive copy of each
 * card prefab under this object, then moves the copies one at a time at random from a list onto a
 * stack. TakeTopCard pops from that stack, and the counter text follows its size. Online, decks
 * are created through an RPC, and only the master client draws random indices and sends each one
 * to the other client.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Photon.Pun;
using Photon.Realtime;

public class DeckController : MonoBehaviourPun
{
    public Deck deck;
    public Text countText;

    private List<GameObject> deckToShuffle;
    private Stack<GameObject> shuffledDeck;

    public void PrepairDeck()
    {
        deckToShuffle = new List<GameObject>();
        shuffledDeck = new Stack<GameObject>();

        if (Controller.instance.game.type == GameType.PvPMultiplayer)
        {
            // RpcTarget.All also runs the RPC on this client at once, so the cards exist before
            // ShuffleDeck.
            photonView.RPC("RPC_CreateDeck", RpcTarget.All);
        }
        else
        {
            CreateDeck();
        }
        ShuffleDeck();
    }
    private void CreateDeck()
    {
        foreach (GameObject cardGO in deck.cardList)
        {
            GameObject card = Instantiate(cardGO, this.transform, false);

            card.transform.position = this.transform.position;

            card.SetActive(false);
            deckToShuffle.Add(card);
        }
    }
    private void ShuffleDeck()
    {
        int deckSize = deckToShuffle.Count;

        for (int i = 0; i < deckSize; i++)
        {
            int cardIndex = 0;

            if (Controller.instance.game.type == GameType.PvPMultiplayer && PhotonNetwork.IsMasterClient)
            {
                cardIndex = Random.Range(0, deckToShuffle.Count);
                photonView.RPC("RPC_SendShuffledCardIndex", RpcTarget.Others, cardIndex);
            }
            else if (Controller.instance.game.type != GameType.PvPMultiplayer)
            {
                cardIndex = Random.Range(0, deckToShuffle.Count);
            }
            else
            {
                // A non-master online client does not shuffle itself; its order comes from the
                // master's indices via RPC.
                return;
            }
            AddShuffledCard(cardIndex);
        }
        UpdateCountText(shuffledDeck.Count);
    }

    public GameObject TakeTopCard()
    {
        // Pop throws on an empty stack, so callers check CardsLeft first.
        UpdateCountText(shuffledDeck.Count - 1);

        return shuffledDeck.Pop();
    }

    public int CardsLeft
    {
        get
        {
            return shuffledDeck.Count;
        }
    }
    private void UpdateCountText(int number)
    {
        countText.text = number.ToString();
    }

    /// <summary>
    /// Example: with the list [A, B, C] and index 1, B is pushed and the list becomes [A, C]. The
    /// last card pushed is the first dealt.
    /// </summary>
    public void AddShuffledCard(int cardIndex)
    {
        shuffledDeck.Push(deckToShuffle[cardIndex]);
        deckToShuffle.RemoveAt(cardIndex);
        UpdateCountText(shuffledDeck.Count);
    }

    [PunRPC]
    private void RPC_CreateDeck()
    {
        foreach (GameObject cardGO in deck.cardList)
        {
            GameObject card = Instantiate(cardGO, this.transform, false);

            card.transform.position = this.transform.position;

            card.SetActive(false);
            deckToShuffle.Add(card);
        }
    }
    [PunRPC]
    private void RPC_SendShuffledCardIndex(int cardIndex)
    {
        // The index goes to the other deck of this client's distributor, not to the deck that
        // received the RPC.
        if (GameManager.instance.cardDistributor.player1deck == this)
        {
            GameManager.instance.cardDistributor.player2deck.AddShuffledCard(cardIndex);
        }
        else
        {
            GameManager.instance.cardDistributor.player1deck.AddShuffledCard(cardIndex);
        }
    }
}
