using Photon.Pun;
using Photon.Realtime;
using TMPro;
using UnityEngine;

/// <summary>
/// Creates a room for two players under the name typed in the lobby.
/// </summary>
public class RoomCreator : MonoBehaviour
{
    public TMP_InputField roomName;

    public void OnClickCreateRoom()
    {
        PhotonNetwork.CreateRoom(roomName.text, new RoomOptions { MaxPlayers = 2 });
    }
}
