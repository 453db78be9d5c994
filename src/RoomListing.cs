/*
 * A lobby row that shows a room name and joins that room when its button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Photon.Realtime;
using Photon.Pun;
using UnityEngine.Events;

public class RoomListing : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI roomNameText;
    [SerializeField] private Button joinButton;

    //Property
    public string RoomName { get; private set; }
    public bool Updated { get; set; }

    /// <summary>
    /// The delegate reads RoomName at click time, so a later SetRoomName changes which room is
    /// joined.
    /// </summary>
    void Start() => joinButton.onClick.AddListener(delegate { OnClickJoinRoom(RoomName); }); //add buttons click listener method
    void OnDestroy() => joinButton.onClick.RemoveAllListeners(); //remove all listeners

    public void SetRoomName(string roomName)
    {
        RoomName = roomName;
        roomNameText.text = RoomName;
    }

    public void OnClickJoinRoom(string roomName)
    {
        // A false result means the join request could not be sent, and only a console line
        // follows.
        bool join = PhotonNetwork.JoinRoom(roomName);
        if (!join)
            print("Join Room failed");
    }
}
