/*
 * Turns the shared play field to face one player or the other. Each Set method gives both
 * portraits, the field centre and the card window the same Z rotation. It also swaps in the
 * matching Up or Down portrait sprites. The sprites come from the decks PlayFieldSetup stored, so
 * SetUpPlayField must have run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class FieldPvPRotator : MonoBehaviour
{
    public RectTransform player1Portrait;
    public Image player1PortraitImage;

    public RectTransform player2Portrait;
    public Image player2PortraitImage;

    public RectTransform playFieldcentre;

    public RectTransform showCardWindow;

    /// <summary>
    /// Rotations are about Z only; 180 turns the UI upside down.
    /// </summary>
    Vector3 player1Rotation = new Vector3(0, 0, 0);
    Vector3 player2Rotation = new Vector3(0, 0, 180);

    public void SetPlayer1Orientation()
    {
        player1Portrait.rotation = Quaternion.Euler(player1Rotation);
        player2Portrait.rotation = Quaternion.Euler(player1Rotation);
        playFieldcentre.rotation = Quaternion.Euler(player1Rotation);
        showCardWindow.rotation = Quaternion.Euler(player1Rotation);

        player1PortraitImage.sprite = GameManager.instance.playFieldSetup.deckPlayer1.portraitPlayer1Down;
        player2PortraitImage.sprite = GameManager.instance.playFieldSetup.deckPlayer2.portraitPlayer2Up;
    }

    public void SetPlayer2Orientation()
    {
        player1Portrait.rotation = Quaternion.Euler(player2Rotation);
        player2Portrait.rotation = Quaternion.Euler(player2Rotation);
        playFieldcentre.rotation = Quaternion.Euler(player2Rotation);
        showCardWindow.rotation = Quaternion.Euler(player2Rotation);

        player1PortraitImage.sprite = GameManager.instance.playFieldSetup.deckPlayer1.portraitPlayer1Up;
        player2PortraitImage.sprite = GameManager.instance.playFieldSetup.deckPlayer2.portraitPlayer2Down;
    }
}
