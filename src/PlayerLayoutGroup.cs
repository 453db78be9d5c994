/*
 * Keeps one PlayerListing child for each player in the current room and relays ready choices
 * between clients. Listings are rebuilt from PhotonNetwork.PlayerList on joining, and added or
 * removed as players enter and leave. GetReadyPlayersCount lets GameStarter check that two are
 * ready. A switch of master client makes this client leave the room.
 */
using System.Collections.Generic;
using UnityEngine;
using ExitGames.Client.Photon;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine.SceneManagement;

public class PlayerLayoutGroup : MonoBehaviourPunCallbacks
{
    /// <summary>
    /// deckSprites and deckNames are read with the same deck index.
    /// </summary>
    public Sprite[] deckSprites;
    public string[] deckNames;

    [SerializeField]
    public GameObject playerListingPrefab;

    List<PlayerListing> playerListings = new List<PlayerListing>(); //All listings of players

    #region Private Fuctions    

    public void JoinedRoom()
    {        
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }

        // Destroy takes effect at the end of the frame, so the list is cleared here to drop the
        // old listings at once.
        playerListings.Clear();

        Player[] photonPlayers = PhotonNetwork.PlayerList;

        for (int i = 0; i < photonPlayers.Length; i++)
        {
            PlayerJoinedRoom(photonPlayers[i]);
        }        
    }

    public override void OnMasterClientSwitched(Player newMasterClient)
    {
        PhotonNetwork.LeaveRoom();
        FindObjectOfType<UI_NavigationController>().OpenPreviousScreen();
    }

    public override void OnPlayerEnteredRoom(Player photonPlayer)
    {
        PlayerJoinedRoom(photonPlayer);
    }

    public override void OnPlayerLeftRoom(Player photonPlayer)
    {
        PlayerLeftRoom(photonPlayer);
    }
    

    void PlayerJoinedRoom(Player photonPlayer)
    {
        if (photonPlayer == null)
        {
            return;
        }

        // Removing any listing for the same player first keeps that player from being listed
        // twice.
        PlayerLeftRoom(photonPlayer); //If somebody have become disconnected)
        
        GameObject _listing = Instantiate(playerListingPrefab);

        _listing.transform.SetParent(transform, false);

        PlayerListing listing = _listing.GetComponent<PlayerListing>();

        listing.ApplyPhotonPlayer(photonPlayer);

        playerListings.Add(listing);
    }

    void PlayerLeftRoom(Player photonPlayer)
    {
        int index = playerListings.FindIndex(x => x.photonPlayer == photonPlayer);

        if (index != -1)
        {
            Destroy(playerListings[index].gameObject);
            playerListings.RemoveAt(index);
        }
    }

    #endregion

    public void PlayerReady(int playerListingIndex, int activeDeck)
    {
        // Sends the sender's sibling index and deck index; each receiver applies them to its own
        // list at that index.
        photonView.RPC("RPC_PlayerReady", RpcTarget.OthersBuffered, playerListingIndex, activeDeck);
    }

    [PunRPC]
    void RPC_PlayerReady(int index, int activeDeck)
    {
        // Out-of-range values from the network are dropped. Both arrays are checked because
        // PlayerListing reads both.
        if (index < 0 || index >= playerListings.Count)
        {
            return;
        }

        if (activeDeck < 0 || activeDeck >= deckNames.Length || activeDeck >= deckSprites.Length)
        {
            return;
        }

        playerListings[index].GetComponent<PlayerListing>().PlayerReady(activeDeck);
    }

    public int GetReadyPlayersCount()
    {
        int readyPlayers = 0;

        foreach(var player in playerListings)
        {
            if (player.Ready)
            {
                readyPlayers++;
            }
        }

        return readyPlayers;
    }
}
