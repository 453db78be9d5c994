/*
 * Starts a two-player match from the room screen. The master client needs two ready listings. It
 * then closes the room and runs a coroutine that calls three RPCs in order on every client: set up
 * the game data from each player's "Deck" property, build the playfield, then open it. Between
 * steps the master waits for the other client to report back through an RPC that sets one of two
 * flags. From enable on, the playfield stays active but hidden, and it becomes visible and
 * clickable one second after it is opened.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine.SceneManagement;

public class GameStarter : MonoBehaviourPun
{
    public GameObject playfieldScreen;

    public PlayerLayoutGroup playerLayoutGroup;

    //StartMultiplayerGameSequence
    bool gameSetuped_Client;
    /// <summary>
    /// Both flags are set only on the master, by the other client's reply RPCs. They are reset at
    /// each start attempt, so a true left over from an earlier game cannot skip a wait.
    /// </summary>
    bool playfieldSetuped_Client;

    void OnEnable()
    {
        // The playfield is active so its setup can run, but it stays invisible and ignores input
        // until ActivatePlayField.
        playfieldScreen.GetComponent<CanvasGroup>().alpha = 0;
        playfieldScreen.GetComponent<CanvasGroup>().interactable = false;
        playfieldScreen.GetComponent<CanvasGroup>().blocksRaycasts = false;

        playfieldScreen.SetActive(true);
    }

    public void OnClickStartGame()
    {
        ActionsQueue.instance.ResetFinishedActionsBools();

        gameSetuped_Client = false;
        playfieldSetuped_Client = false;

        // Only the master can start, and only with exactly two ready listings; any other client or
        // count just prints a refusal.
        if (PhotonNetwork.IsMasterClient && playerLayoutGroup.GetReadyPlayersCount() == 2)
        {
            // The room is closed and hidden so no one else joins during the match;
            // CurrentRoomCanvas.PlayerLeftRoom reopens it.
            PhotonNetwork.CurrentRoom.IsOpen = false;
            PhotonNetwork.CurrentRoom.IsVisible = false;
            
            StartCoroutine("StartingGame"); //one player are passing all data to other player
        }
        else
        {
            PhotonNotification.instance.Print("Cannot start game"); //Please, select character
        }
    }

    /// <summary>
    /// Each RPC reaches every client, the master included. The master's own flags are set only by
    /// the non-master's reply, so each loop waits one frame at a time until the other client has
    /// finished the previous step.
    /// </summary>
    IEnumerator StartingGame()
    {
        photonView.RPC("RPC_SetupGame", RpcTarget.All);

        //Wait both players to be setuped
        while (!gameSetuped_Client) yield return null;
        
        photonView.RPC("RPC_SetupPlayfield", RpcTarget.All);

        while (!playfieldSetuped_Client) yield return null;

        photonView.RPC("RPC_OpenPlayfield", RpcTarget.All);
    }
    
    [PunRPC]
    private void RPC_SetupGame()
    {
        Controller.instance.game.type = GameType.PvPMultiplayer;
        //Setup game rules and fill decks
        string firstPlayerDeck = PhotonNetwork.LocalPlayer.CustomProperties["Deck"].ToString();
        // Each client reads its own deck as first and the other player's as second, so first and
        // second are swapped between the two machines. PlayerListOthers[0] is the one other player
        // in a two-player room.
        string secondPlayerDeck = PhotonNetwork.PlayerListOthers[0].CustomProperties["Deck"].ToString();

        Controller.instance.game.firstPlayerCharacter = firstPlayerDeck;
        Controller.instance.game.secondPlayerCharacter = secondPlayerDeck;
        
        // Each deck name sets a side and a deck: the first three names give Demons and the last
        // three give Wizards. A name that matches none leaves the side and deck as they were.
        if(firstPlayerDeck == "Azazell")
        {
            Controller.instance.game.firstPlayerSide = PlayerSide.Demons;
            Controller.instance.game.firstPlayerDeck = Controller.instance.allDecks.azazellDeck;
        }

        if(firstPlayerDeck == "Gorrah")
        {
            Controller.instance.game.firstPlayerSide = PlayerSide.Demons;
            Controller.instance.game.firstPlayerDeck = Controller.instance.allDecks.gorrahDeck;
        }

        if(firstPlayerDeck == "Morduluk")
        {
            Controller.instance.game.firstPlayerSide = PlayerSide.Demons;
            Controller.instance.game.firstPlayerDeck = Controller.instance.allDecks.mordulukDeck;
        }

        if(firstPlayerDeck == "Merlinus")
        {
            Controller.instance.game.firstPlayerSide = PlayerSide.Wizards;
            Controller.instance.game.firstPlayerDeck = Controller.instance.allDecks.merlinusDeck;
        }

        if(firstPlayerDeck == "Fibonacius")
        {
            Controller.instance.game.firstPlayerSide = PlayerSide.Wizards;
            Controller.instance.game.firstPlayerDeck = Controller.instance.allDecks.fibonaciusDeck;
        }

        if(firstPlayerDeck == "Lucius")
        {
            Controller.instance.game.firstPlayerSide = PlayerSide.Wizards;
            Controller.instance.game.firstPlayerDeck = Controller.instance.allDecks.luciusDeck;
        }

        if(secondPlayerDeck == "Azazell")
        {
            Controller.instance.game.secondPlayerSide = PlayerSide.Demons;
            Controller.instance.game.secondPlayerDeck = Controller.instance.allDecks.azazellDeck;
        }

        if(secondPlayerDeck == "Gorrah")
        {
            Controller.instance.game.secondPlayerSide = PlayerSide.Demons;
            Controller.instance.game.secondPlayerDeck = Controller.instance.allDecks.gorrahDeck;
        }

        if(secondPlayerDeck == "Morduluk")
        {
            Controller.instance.game.secondPlayerSide = PlayerSide.Demons;
            Controller.instance.game.secondPlayerDeck = Controller.instance.allDecks.mordulukDeck;
        }

        if(secondPlayerDeck == "Merlinus")
        {
            Controller.instance.game.secondPlayerSide = PlayerSide.Wizards;
            Controller.instance.game.secondPlayerDeck = Controller.instance.allDecks.merlinusDeck;
        }

        if(secondPlayerDeck == "Fibonacius")
        {
            Controller.instance.game.secondPlayerSide = PlayerSide.Wizards;
            Controller.instance.game.secondPlayerDeck = Controller.instance.allDecks.fibonaciusDeck;
        }

        if(secondPlayerDeck == "Lucius")
        {
            Controller.instance.game.secondPlayerSide = PlayerSide.Wizards;
            Controller.instance.game.secondPlayerDeck = Controller.instance.allDecks.luciusDeck;
        }

        // Only the non-master replies. The coroutine runs on the master, so the master's own run
        // of this RPC needs no report.
        if (!PhotonNetwork.IsMasterClient)
        {
            photonView.RPC("RPC_ClientGameSetuped", RpcTarget.MasterClient);
        }

    }

    [PunRPC]
    private void RPC_SetupPlayfield()
    {
        GameManager.instance.playFieldSetup.SetUpPlayField();
        
        // This uses the same reply pattern as RPC_SetupGame and releases the master's second wait
        // loop.
        if (!PhotonNetwork.IsMasterClient)
        {
            photonView.RPC("RPC_ClientFieldSetuped", RpcTarget.MasterClient);
        }
    }

    [PunRPC]
    private void RPC_OpenPlayfield()
    {
        // Navigation opens the screen first. Visibility and input follow one second later through
        // Invoke, which calls the method by name.
        FindObjectOfType<UI_NavigationController>().OpenScreen(playfieldScreen);
        Invoke("ActivatePlayField", 1f);        
    }

    [PunRPC]
    private void RPC_ClientGameSetuped()
    {
        // Runs only on the master, because the client targets RpcTarget.MasterClient.
        gameSetuped_Client = true;
    }

    [PunRPC]
    private void RPC_ClientFieldSetuped()
    {
        playfieldSetuped_Client = true;
    }

    /// <summary>
    /// Reverses the hidden state set in OnEnable.
    /// </summary>
    void ActivatePlayField()
    {
        playfieldScreen.GetComponent<CanvasGroup>().alpha = 1;
        playfieldScreen.GetComponent<CanvasGroup>().interactable = true;
        playfieldScreen.GetComponent<CanvasGroup>().blocksRaycasts = true;        
    }
}
