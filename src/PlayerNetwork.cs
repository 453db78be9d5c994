/*
 * Stores the local player's chosen deck name as the "Deck" custom property. On the master, it also
 * closes the room to newcomers once the room holds two players.
 */
using System.Collections;
using UnityEngine;
using ExitGames.Client.Photon;
using Hashtable = ExitGames.Client.Photon.Hashtable;
using Photon.Pun;
using Photon.Realtime;

public class PlayerNetwork : MonoBehaviourPunCallbacks
{
    public static PlayerNetwork instance;

    /// <summary>
    /// The same table is reused on each call, and only the "Deck" key is set.
    /// </summary>
    private Hashtable customProperties = new Hashtable();

    void Awake()
    {
        instance = this;
    }

    public void SetPlayersDeck(string deckName)
    {
        customProperties["Deck"] = deckName;
        PhotonNetwork.SetPlayerCustomProperties(customProperties);
    }

    public override void OnPlayerEnteredRoom(Player newPlayer)
    {
        if (!PhotonNetwork.IsMasterClient)
        {
            return;
        }
        
        // CurrentRoomCanvas.PlayerLeftRoom opens the room again.
        if (PhotonNetwork.CurrentRoom.PlayerCount == 2)
        {
            PhotonNetwork.CurrentRoom.IsOpen = false;
            PhotonNetwork.CurrentRoom.IsVisible = false;
        }
    }
}
