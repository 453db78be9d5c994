/*
 * One row in the room list for a player, showing the name, the chosen deck as a sprite and a name,
 * and the ready state. Only the row whose nickname matches the local nickname keeps its arrow and
 * ready buttons. The arrows cycle the deck index. The ready button tells the layout group, stores
 * the deck name as a player property and marks the row ready.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using Photon.Realtime;
using Photon.Pun;
using TMPro;
using UnityEngine.UI;

public class PlayerListing : MonoBehaviour
{
    //PlayerListing - a player in the lobby listings
    public Photon.Realtime.Player photonPlayer { get; private set; } //set photon player in the listing
    public bool Ready { get; private set; } //a check to see if this player is ready

    public TextMeshProUGUI playerName;
    public TextMeshProUGUI playerDeck;

    public Image playerDeckImage;

    [Header("Buttons")]
    public GameObject leftArrow;
    public GameObject rightArrow;
    public GameObject readyButton;


    [Header("Ready Text")]
    public GameObject readyText;

    PlayerLayoutGroup playerLayoutGroup;
    int activeDeck;

    private void OnEnable() 
    {
        PrepairPlayerListing();    
    }

    /// <summary>
    /// Called twice. OnEnable calls it on Instantiate, before the row is parented.
    /// ApplyPhotonPlayer calls it again once photonPlayer is set and the row sits under the layout
    /// group.
    /// </summary>
    void PrepairPlayerListing()
    {
        playerLayoutGroup = GetComponentInParent<PlayerLayoutGroup>();

        if (playerLayoutGroup == null)
        {
            return; //It happens when one player is loading another player
        }

        playerName.text = photonPlayer.NickName;
        playerDeckImage.sprite = playerLayoutGroup.deckSprites[activeDeck];
        playerDeck.text = playerLayoutGroup.deckNames[activeDeck];

        //if the playerName is not the same as in game, then disable the buttons
        if(playerName.text != PhotonNetwork.NickName)
        {
            DisableButtons();
        }
    }

    public void OnClick_Left()
    {
        activeDeck--;

        // Wraps below zero to the last deck; for example, with 6 sprites, 0 goes to 5.
        if (activeDeck < 0)
        {
            activeDeck = playerLayoutGroup.deckSprites.Length - 1;
        }

        playerDeckImage.sprite = playerLayoutGroup.deckSprites[activeDeck];
        playerDeck.text = playerLayoutGroup.deckNames[activeDeck];

        Sounds.instance.OnClick();
    }

    public void OnClick_Right()
    {
        activeDeck++;

        // Wraps past the end to 0; for example, with 6 sprites, 5 goes to 0.
        if (activeDeck == playerLayoutGroup.deckSprites.Length)
        {
            activeDeck = 0;
        }

        playerDeckImage.sprite = playerLayoutGroup.deckSprites[activeDeck];
        playerDeck.text = playerLayoutGroup.deckNames[activeDeck];

        Sounds.instance.OnClick();
    }

    public void OnClick_PlayerReady()
    {
        Sounds.instance.OnClick();

        // Readying needs both players in the room.
        if (PhotonNetwork.CurrentRoom.PlayerCount < 2)
        {
            PhotonNotification.instance.Print("Please, wait for second player");
            return;
        }

        // GameStarter.RPC_SetupGame later reads this name as the "Deck" property.
        playerLayoutGroup.PlayerReady(transform.GetSiblingIndex(), activeDeck);
        PlayerNetwork.instance.SetPlayersDeck(playerLayoutGroup.deckNames[activeDeck]);

        PlayerReady(activeDeck);
    } 

    /// <summary>
    /// Also reached through the RPC for the other client's row; Ready is what GetReadyPlayersCount
    /// counts.
    /// </summary>
    public void PlayerReady(int _activeDeck)
    {
        DisableButtons();
        
        readyText.SetActive(true);

        playerDeck.text = playerLayoutGroup.deckNames[_activeDeck];
        playerDeckImage.sprite = playerLayoutGroup.deckSprites[_activeDeck];

        Ready = true;
    }

    public void ApplyPhotonPlayer(Photon.Realtime.Player _photonPlayer)
    {
        photonPlayer = _photonPlayer;
        playerName.text = photonPlayer.NickName;

        PrepairPlayerListing();
    }

    public void DisableButtons()
    {
        leftArrow.SetActive(false);
        rightArrow.SetActive(false);
        readyButton.SetActive(false);
    }
}
