/*
 * Dresses the play field from the decks chosen in Controller.instance.game. Player one fills the
 * bottom portrait and player two the top, each with portrait, background and deck shirt, and each
 * DeckController receives its Deck. SetUpPlayField then schedules CalibratePortraitSize after half
 * a second and GameManager's StartNewGame after two seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayFieldSetup : MonoBehaviour
{
    [Header("BottomPortrait")]
    public Image bottomPortrait;
    public Image bottomPortraitBackground;
    public RectTransform healthTextBottom;
    public RectTransform shieldTextBottom;

    [Header("TopPortrait")]
    public Image topPortrait;
    public Image topPortraitBackground;
    public RectTransform healthTextTop;
    public RectTransform shieldTextTop;

    [Header("Decks Shirts")]
    public Image firstPlayerDeckShirt;
    public Image secondPlayerDeckShirt;

    [Header("Decks")]
    public DeckController firstPlayerDeck;
    public DeckController secondPlayerDeck;

    /// <summary>
    /// Filled at runtime by SetUpPlayField and read by FieldPvPRotator; they are unset until then.
    /// </summary>
    [HideInInspector]
    public Deck deckPlayer1;
    [HideInInspector]
    public Deck deckPlayer2;

    private Game game;




    public void SetUpPlayField()
    {

        deckPlayer1 = Controller.instance.game.firstPlayerDeck;
        deckPlayer2 = Controller.instance.game.secondPlayerDeck;

        // The bottom portrait uses the Down sprite and the top one the Up sprite; FieldPvPRotator
        // swaps these when it turns the field.
        bottomPortrait.sprite = deckPlayer1.portraitPlayer1Down;
        bottomPortraitBackground.sprite = deckPlayer1.backgroundSprite;
        firstPlayerDeckShirt.sprite = deckPlayer1.deckShirt;
        firstPlayerDeck.deck = deckPlayer1;

        topPortrait.sprite = deckPlayer2.portraitPlayer2Up;
        topPortraitBackground.sprite = deckPlayer2.backgroundSprite;
        secondPlayerDeckShirt.sprite = deckPlayer2.deckShirt;
        secondPlayerDeck.deck = deckPlayer2;

        
        // Both calls name their target method as a string, so renaming either target stops it
        // being called without a compile error. StartNewGame runs on the GameManager instance, 1.5
        // seconds after calibration.
        Invoke("CalibratePortraitSize", 0.5f);
        GameManager.instance.Invoke("StartNewGame", 2f);

    }

    private void CalibratePortraitSize()
    {
        // Backgrounds for a Demons side are 320 high and for any other side 340, with the health
        // and shield labels moved to match. Only height and y offset change; width and x are kept.
        if(Controller.instance.game.firstPlayerSide == PlayerSide.Demons)
        {
            bottomPortraitBackground.rectTransform.sizeDelta =
            new Vector2(bottomPortraitBackground.rectTransform.sizeDelta.x, 320);
            bottomPortraitBackground.rectTransform.anchoredPosition =
            new Vector2(bottomPortraitBackground.rectTransform.anchoredPosition.x, 0);
            healthTextBottom.anchoredPosition = new Vector2(-55, -101.5f);
            shieldTextBottom.anchoredPosition = new Vector2(60, -101.5f);

        }
        else
        {
            bottomPortraitBackground.rectTransform.sizeDelta =
            new Vector2(bottomPortraitBackground.rectTransform.sizeDelta.x, 340);
            bottomPortraitBackground.rectTransform.anchoredPosition =
            new Vector2(bottomPortraitBackground.rectTransform.anchoredPosition.x, 15);
            healthTextBottom.anchoredPosition = new Vector2(-55, -115);
            shieldTextBottom.anchoredPosition = new Vector2(60, -115);
        }




           
        if (Controller.instance.game.secondPlayerSide == PlayerSide.Demons)
        {
            topPortraitBackground.rectTransform.sizeDelta =
            new Vector2(topPortraitBackground.rectTransform.sizeDelta.x, 320);
            topPortraitBackground.rectTransform.anchoredPosition =
            new Vector2(topPortraitBackground.rectTransform.anchoredPosition.x, -15);
            // The top labels are placed with localPosition while the bottom ones use
            // anchoredPosition, so these numbers cannot be swapped with the bottom values.
            healthTextTop.localPosition = new Vector2(-55, -105);
            shieldTextTop.localPosition = new Vector2(60, -105);

        }
        else
        {
            topPortraitBackground.rectTransform.sizeDelta =
            new Vector2(topPortraitBackground.rectTransform.sizeDelta.x, 340);
            topPortraitBackground.rectTransform.anchoredPosition =
            new Vector2(topPortraitBackground.rectTransform.anchoredPosition.x, 0);
            healthTextTop.localPosition = new Vector2(-55, -112.5f);
            shieldTextTop.localPosition = new Vector2(60, -112.5f);
        }
    }
    
}
