/*
 * Shows one card of a hand in a larger view and lets the player step through the hand or use the
 * shown card. ChangeShownCard stores the hand Transform and the index. ShowNextCard and
 * ShowPreviousCard move the index, read that card's sprite, name and description from the hand's
 * children, and call ChangeShownCard again. The arrows are hidden at each end of the hand, so the
 * index stays within the hand's children.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ShowCardWindow : MonoBehaviour
{
    public Image cardImage;
    public TextMeshProUGUI cardName;
    public TextMeshProUGUI cardDescription;


    [Header("NavigationArrows")]
    public GameObject leftArrow;
    public GameObject rightArrow;

    private int cardIndexInHand;
    private Transform playerHand;

    public void ChangeShownCard(Sprite cardImageSprite, string cardNameText, string cardDescriptionText, int cardIndex, Transform hand)
    {
        cardImage.sprite = cardImageSprite;
        cardIndexInHand = cardIndex;
        playerHand = hand;
        cardName.text = cardNameText;
        cardDescription.text = cardDescriptionText;

        UpdateNavigationArrows();
    }

    public void ShowNextCard()
    {
        // No bounds check is made here; the index stays valid only because UpdateNavigationArrows
        // hides the right arrow on the last card.
        cardIndexInHand += 1;
        // Each hand slot's first child must hold the Card, and that card's first and second
        // children must hold the name and description texts.
        Transform cardInHand = playerHand.GetChild(cardIndexInHand).GetChild(0);
        ChangeShownCard(cardInHand.GetComponent<Card>().cardImage, cardInHand.GetChild(0).GetComponent<TextMeshProUGUI>().text, cardInHand.GetChild(1).GetComponent<TextMeshProUGUI>().text, cardIndexInHand, playerHand);
        Sounds.instance.CardSound();
    }

    public void ShowPreviousCard()
    {
        cardIndexInHand -= 1;
        Transform cardInHand = playerHand.GetChild(cardIndexInHand).GetChild(0);
        ChangeShownCard(cardInHand.GetComponent<Card>().cardImage, cardInHand.GetChild(0).GetComponent<TextMeshProUGUI>().text, cardInHand.GetChild(1).GetComponent<TextMeshProUGUI>().text, cardIndexInHand, playerHand);
        Sounds.instance.CardSound();
    }

    public void UseCurrentCard()
    {
        gameObject.SetActive(false);
        playerHand.GetChild(cardIndexInHand).GetComponentInChildren<CardController>().Use();
    }

    private void UpdateNavigationArrows()
    {
        if (cardIndexInHand == 0)
        {
            leftArrow.SetActive(false);
        }
        else
        {
            leftArrow.SetActive(true);
        }
        // With one card, index 0 is both the first and the last position, so both arrows are
        // hidden.
        if (cardIndexInHand == playerHand.childCount - 1)
        {
            rightArrow.SetActive(false);
        }
        else
        {
            rightArrow.SetActive(true);
        }
    }

}
