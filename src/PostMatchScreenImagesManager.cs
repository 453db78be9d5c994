/*
 * Dresses the post-match screen for the finished game: player names, win or lose frames,
 * portraits, localized deck and coin-side labels, the state of the again button, and the cards of
 * the finishing move. MatchStatsUI.SetPlayersStats calls SetImagesAndTexts, which ends by calling
 * SetFinishingMove. SetFinishingMove copies each card in cardHistory.usedCardsThisTurn into the
 * matching child slot under finishingMoveParent.
 */
using Photon.Pun;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PostMatchScreenImagesManager : MonoBehaviour
{
    [Header("Sprites")]
    public Sprite statsWin;
    public Sprite statsLose;
    public Sprite player1Portrait;
    public Sprite player2Portrait;
    public Sprite aiPortrait;

    [Header("Images")]
    public Image player1Frame;
    public Image player2Frame;
    public Image player1PortraitImage;
    public Image player2PortraitImage;

    [Header("Texts")]
    public TextMeshProUGUI player1DeckText;
    public TextMeshProUGUI player2DeckText;
    public TextMeshProUGUI player1CoinSide;
    public TextMeshProUGUI player2CoinSide;
    public TextMeshProUGUI player1Name;
    public TextMeshProUGUI player2Name;

    [Header("FinishingMove")]
    public Transform finishingMoveParent;

    [Header("AgainButton")]
    public Button againButton;

    // Set player images, finishing move
	public void SetImagesAndTexts()
    {
        if (Controller.instance.game.type == GameType.PvPMultiplayer)
        {
            // In multiplayer, names come from Photon. The opponent is the first other player in
            // the room, or a fixed fallback label once nobody else remains.
            player1Name.text = PhotonNetwork.LocalPlayer.NickName;
            if (PhotonNetwork.PlayerListOthers.Length == 0) player2Name.text = "Disconnected Player";
            else player2Name.text = PhotonNetwork.PlayerListOthers[0].NickName;
        }
        else
        {
            player1Name.text = "Player 1";
            player2Name.text = "Player 2";
        }
        // Any winner other than Player1 gets player two the win frame.
        if (GameManager.instance.Winner == GameManager.instance.Player1)
        {

            player1Frame.sprite = statsWin;
            player2Frame.sprite = statsLose;
        }
        else
        {
            player1Frame.sprite = statsLose;
            player2Frame.sprite = statsWin;
        }

        player1PortraitImage.sprite = player1Portrait;
        // The AI portrait is used only in PvE; both player modes use the second player portrait.
        player2PortraitImage.sprite = Controller.instance.game.type == GameType.PvE ? aiPortrait : player2Portrait;

        // Any side value other than "Demons" gets the wizard localization keys.
        if (GameManager.instance.Player1.side == "Demons")
        {
            player1DeckText.text = LocalizationManager.instance.GetLocalizedValue("demons_deck");
            player1CoinSide.text = LocalizationManager.instance.GetLocalizedValue("demon_coin_side");
        }
        else
        {
            player1DeckText.text = LocalizationManager.instance.GetLocalizedValue("wizards_deck");
            player1CoinSide.text = LocalizationManager.instance.GetLocalizedValue("wizard_coin_side");
        }
        if (GameManager.instance.Player2.side == "Demons")
        {
            player2DeckText.text = LocalizationManager.instance.GetLocalizedValue("demons_deck");
            player2CoinSide.text = LocalizationManager.instance.GetLocalizedValue("demon_coin_side");
        }
        else
        {
            player2DeckText.text = LocalizationManager.instance.GetLocalizedValue("wizards_deck");
            player2CoinSide.text = LocalizationManager.instance.GetLocalizedValue("wizard_coin_side");
        }

        if (Controller.instance.game.type == GameType.PvPMultiplayer)
        {
            // In multiplayer the again button is disabled and its label dimmed to half alpha.
            // Other modes restore both, because this screen is reused between matches.
            againButton.interactable = false;
            againButton.GetComponentInChildren<TextMeshProUGUI>(true).alpha = 0.5f;
        }
        else
        {
            againButton.interactable = true;
            againButton.GetComponentInChildren<TextMeshProUGUI>(true).alpha = 1;
        }

        SetFinishingMove();
    }

    // Finishing move - last card/cards played to defeat opponent
    private void SetFinishingMove()
    {
        // GetComponentInChildren<Transform> returns finishingMoveParent's own Transform, and
        // enumerating a Transform walks its direct children. Each pass hides one slot and then
        // refills the first N slots, where N is the number of cards this turn. The end state is
        // therefore slots 0 to N−1 shown and filled, and the rest hidden. This requires at least N
        // child slots.
        foreach (Transform item in finishingMoveParent.GetComponentInChildren<Transform>(true))
        {
            if (item != transform) item.gameObject.SetActive(false);

            for (int i = 0; i < GameManager.instance.cardHistory.usedCardsThisTurn.Count; i++)
            {
                // Each slot needs an Image and two TextMeshPro children at indexes 0 and 1. These
                // are filled from the card's image and from the texts of the card's own first two
                // children.
                finishingMoveParent.GetChild(i).gameObject.SetActive(true);
                finishingMoveParent.GetChild(i).GetComponent<Image>().sprite = GameManager.instance.cardHistory.usedCardsThisTurn[i].cardImage;
                finishingMoveParent.GetChild(i).GetChild(0).GetComponent<TextMeshProUGUI>().text = GameManager.instance.cardHistory.usedCardsThisTurn[i].transform.GetChild(0).GetComponent<TextMeshProUGUI>().text;
                finishingMoveParent.GetChild(i).GetChild(1).GetComponent<TextMeshProUGUI>().text = GameManager.instance.cardHistory.usedCardsThisTurn[i].transform.GetChild(1).GetComponent<TextMeshProUGUI>().text;
            }
        }
    }
}
