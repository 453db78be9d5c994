/*
 * Deals cards from each player's DeckController into slots in their hand, up to five per hand. The
 * first call, or the first after ClearHands, deals to both hands in turn; later calls refill only
 * the current player's hand. Both paths wait one second first and call NextPlayerTurn at the end.
 * Each card flies from the deck to a new slot, is parented to it and gets its owner. When a deck
 * is empty and its hand is short, Fatigue for that player is queued.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CardDistributor : MonoBehaviour
{
    [Header("Player Decks")]
    public DeckController player1deck;
    public DeckController player2deck;

    [Header("Payer Hands")]
    public Transform player1Hand;
    public Transform player2Hand;

    [Header("Card Slot")]
    public GameObject cardSlot;

    private const int maxCardsInHand = 5;
    private const float cardSpeedToMove = 15f; // Speed at which to distribute card

    /// <summary>
    /// Chooses between the opening deal and a single-hand refill; ClearHands sets it again.
    /// </summary>
    private bool newGame = true;

    public void StartDistribution()
    {
        if (newGame)
        {
            StartCoroutine("StartingDistribution");

            newGame = false;
        }
        else
        {
            StartCoroutine("DistributeCards");
        }
    }
    public void ClearHands()
    {
        StopAllCoroutines();

        // GetComponentsInChildren includes the hand itself and inactive children, so the root is
        // skipped and every slot and card under it is destroyed.
        Transform[] cardsInHand1 = player1Hand.GetComponentsInChildren<Transform>(true);
        foreach (Transform card in cardsInHand1)
        {
            if (card != player1Hand)
            {
                Destroy(card.gameObject);
            }
        }
        Transform[] cardsInHand2 = player2Hand.GetComponentsInChildren<Transform>(true);
        foreach (Transform card in cardsInHand2)
        {
            if (card != player2Hand)
            {
                Destroy(card.gameObject);
            }
        }
        newGame = true;
    }
    private IEnumerator StartingDistribution()
    {
        yield return new WaitForSeconds(1);

        // Each round gives one card to each hand. Distribute adds nothing to a full hand, so the
        // shorter hand keeps drawing until both hold five.
        while (player1Hand.childCount < maxCardsInHand || player2Hand.childCount < maxCardsInHand)
        {
            yield return StartCoroutine(Distribute(player1Hand, player1deck, GameManager.instance.Player1));
            yield return StartCoroutine(Distribute(player2Hand, player2deck, GameManager.instance.Player2));
        }
        GameManager.instance.gamePhaseController.NextPlayerTurn();
    }
    private IEnumerator DistributeCards()
    {
        yield return new WaitForSeconds(1);

        if (GameManager.instance.CurrentPlayer == GameManager.instance.Player1)
        {
            while (player1Hand.childCount < maxCardsInHand)
            {
                yield return StartCoroutine(Distribute(player1Hand, player1deck, GameManager.instance.Player1));
            }
        }
        if (GameManager.instance.CurrentPlayer == GameManager.instance.Player2)
        {
            while (player2Hand.childCount < maxCardsInHand)
            {
                yield return StartCoroutine(Distribute(player2Hand, player2deck, GameManager.instance.Player2));
            }
        }
        GameManager.instance.gamePhaseController.NextPlayerTurn();
    }

    private IEnumerator Distribute(Transform playerHand, DeckController playerDeck, GamePlayer player)
    {
        if (playerHand.childCount < maxCardsInHand && playerDeck.CardsLeft > 0)
        {
            Transform topCard = playerDeck.TakeTopCard().transform;

            // While moving, the card shows the deck's own sprite; its face is set only after it
            // lands.
            topCard.GetComponent<Image>().sprite = playerDeck.GetComponent<Image>().sprite;

            // Player2's card numbers are hidden in PvE and online games, and in PvP each card
            // takes its hand's rotation.
            if (Controller.instance.game.type == GameType.PvE || Controller.instance.game.type == GameType.PvPMultiplayer)
            {
                if (player == GameManager.instance.Player2)
                {
                    TextMeshProUGUI[] cardNums = topCard.GetComponentsInChildren<TextMeshProUGUI>(true);

                    foreach (TextMeshProUGUI num in cardNums)
                    {
                        num.enabled = false;
                    }
                }
            }
            if (Controller.instance.game.type == GameType.PvP)
            {
                topCard.rotation = playerHand.rotation;
            }

            topCard.gameObject.SetActive(true);

            Sounds.instance.CardSound();

            // childCount counts slots, and the slot is created before the card arrives, so the
            // hand's count rises as soon as a deal starts.
            GameObject newSlot = Instantiate(cardSlot, playerHand); //slot creation

            // The step is fixed from the deltaTime of the frame in which the move starts.
            float step = cardSpeedToMove * Time.deltaTime;

            // Move card to the slot
            while (Vector2.Distance(topCard.position, newSlot.transform.position) > 0.1f)
            {
                topCard.position = Vector2.MoveTowards(topCard.position, newSlot.transform.position, step);

                yield return null;
            }

            topCard.GetComponent<CardController>().cardSlot = newSlot;

            topCard.SetParent(newSlot.transform);

            // The face is shown for Player1 in PvE and online games, and for both players in PvP.
            if ((Controller.instance.game.type == GameType.PvE && player == GameManager.instance.Player1) || Controller.instance.game.type == GameType.PvP || (Controller.instance.game.type == GameType.PvPMultiplayer && player == GameManager.instance.Player1))
            {
                topCard.GetComponent<Image>().sprite = topCard.GetComponent<Card>().cardImage;
            }

            topCard.GetComponent<RectTransform>().anchoredPosition = new Vector2(112.5f, 150f);

            // The owner is set so that Card.Available can check it.
            topCard.GetComponent<Card>().SetCardOwner(player);

            yield return new WaitForSeconds(0.1f);
        }
        // StopAllCoroutines also ends the calling StartingDistribution or DistributeCards, so they
        // do not call NextPlayerTurn in this case.
        if (playerDeck.CardsLeft == 0 && playerHand.childCount < maxCardsInHand)
        {
            ActionsQueue.instance.AddAction(delegate { GameManager.instance.Fatigue(player); });
            StopAllCoroutines();
            yield return new WaitForSeconds(0.1f);
        }
    }
}
