/*
 * Connects to Photon with the project settings if not already connected. On reaching the master
 * server it turns off scene sync, sets the nickname saved in PlayerPrefs and joins the lobby.
 */
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;

public class LobbyNetwork : MonoBehaviourPunCallbacks
{
    void Start()
    {
         if (!PhotonNetwork.IsConnected)
         {
            PhotonNotification.instance.Print("Connection to server...");
            PhotonNetwork.ConnectUsingSettings();
         }
    }

    public override void OnConnectedToMaster()
    {
        PhotonNotification.instance.Print("Connected to master server.");

        // Each client loads its scenes on its own.
        PhotonNetwork.AutomaticallySyncScene = false;

        PhotonNetwork.NickName = PlayerPrefs.GetString("NickName");

        PhotonNetwork.JoinLobby();
    }

    public override void OnJoinedLobby()
    {
        PhotonNotification.instance.Print("Joined Lobby");
    }
}
