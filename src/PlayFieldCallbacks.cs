/*
 * Handles players dropping out of a running multiplayer match. When the opponent leaves mid-game,
 * a 60-second countdown shows on the waiting screen; if no one enters in time, Player2 concedes.
 * Outside a game, the room is just reopened. When this client times out, a second countdown calls
 * ReconnectAndRejoin whenever the peer is disconnected, then either hides the screen on success or
 * returns to the main screen. waitingToReconnect stops a second reconnect loop from starting while
 * one runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ExitGames.Client.Photon;
using Photon.Pun;
using Photon.Realtime;
using TMPro;

public class PlayFieldCallbacks : MonoBehaviourPunCallbacks
{
    public CurrentRoomCanvas roomCanvas;

    [Header("Waiting screen")]
    public GameObject waitingScreen;
    public TextMeshProUGUI waitingTimer;
    /// <summary>
    /// Length of both countdowns in seconds, stepped down one second on each loop pass.
    /// </summary>
    const float waitTime = 60f;
    bool waitingToReconnect;


    public override void OnPlayerLeftRoom(Player otherPlayer)
    {
        if (Controller.instance.game.type == GameType.PvPMultiplayer)
        {
            // Player2 present, game started and not over means a live match. Otherwise the leave
            // happens in the room, and the room is reopened.
            if (GameManager.instance.Player2 != null && GameManager.instance.gameStarted
            && GameManager.instance.gamePhaseController.currentGamePhase != GamePhaseController.GamePhase.GameOverPhase)
            {
                StartCoroutine("WaitForOpponent");
            }
            else
            {
                roomCanvas.PlayerLeftRoom();
            }
        }
    }

    public override void OnDisconnected(DisconnectCause cause)
    {
        if (Controller.instance.game.type == GameType.PvPMultiplayer)
        {
            // Only a client timeout during a game that is not over, with Player1 set, leads to a
            // reconnect; other causes fall through.
            if (GameManager.instance.Player1 != null 
            && (GameManager.instance.gamePhaseController.currentGamePhase != GamePhaseController.GamePhase.GameOverPhase && 
            cause == DisconnectCause.ClientTimeout))
            {
                // Skips the reconnect loop while the peer is already connecting or a failed retry
                // reports from the running loop.
                if (PhotonNetwork.NetworkingClient.LoadBalancingPeer.PeerState != PeerStateValue.Connecting && !waitingToReconnect)
                {
                    PhotonNotification.instance.Print("Disconnected: " + cause.ToString());
                    StartCoroutine("WaitToReconnect");

                }
            }
        }
    }

    public override void OnPlayerEnteredRoom(Player player)
    {
        // Any player entering ends the opponent countdown; if no countdown runs, this only hides
        // the screen.
        StopWaitingForOpponent();
    }

    IEnumerator WaitForOpponent()
    {
        waitingScreen.SetActive(true);
        float timeLeft = waitTime;
        
        while (timeLeft > 0)
        {
            // Shows 60 down to 1; after the 60th pass timeLeft is 0 and TimeOut runs.
            waitingTimer.text = timeLeft.ToString();
            yield return new WaitForSeconds(1f); //wait 1 second
            
            timeLeft -= 1f; //change timer by 1 second

            if (GameManager.instance.gamePhaseController.currentGamePhase
            == GamePhaseController.GamePhase.GameOverPhase)
            {
                StopWaitingForOpponent();
            }
        }

        TimeOut();
    }

    void StopWaitingForOpponent()
    {
        StopCoroutine("WaitForOpponent");
        waitingScreen.SetActive(false);        
    }

    IEnumerator WaitToReconnect()
    {
        waitingToReconnect = true;
        waitingScreen.SetActive(true);
        float timeLeft = waitTime;

        while (timeLeft > 0)
        {
            waitingTimer.text = timeLeft.ToString();
            yield return new WaitForSeconds(1f); //wait 1 second
            
            timeLeft -= 1f; //change timer by 1 second

            // While the peer is Disconnected, a new ReconnectAndRejoin is sent each second until
            // it connects or time runs out.
            if (PhotonNetwork.NetworkingClient.LoadBalancingPeer.PeerState == PeerStateValue.Disconnected)
            {
                PhotonNetwork.ReconnectAndRejoin();
            }

            if (PhotonNetwork.NetworkingClient.LoadBalancingPeer.PeerState == PeerStateValue.Connected)
            {
                break;
            }
        }

        waitingToReconnect = false;

        // Checked again because the loop can also end by running out of time.
        if (PhotonNetwork.NetworkingClient.LoadBalancingPeer.PeerState == PeerStateValue.Connected)
        {
            waitingScreen.SetActive(false); 
        }
        else
        {
            FindObjectOfType<UI_NavigationController>().OpenMainScreen();
        }
    }

    // Closing the playfield stops a running loop with it, so the next disconnection starts a new one.
    void OnDisable()
    {
        waitingToReconnect = false;
    }

    void TimeOut()
    {
        // The opponent is conceded for first, and then the win check runs.
        GameManager.instance.Concede(GameManager.instance.Player2);
        GameManager.instance.CheckWinCondition();
    }
}
