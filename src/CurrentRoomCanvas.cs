/*
 * Runs the room screen: it shows the start button only to the master client, leaves the room and
 * steps back in navigation, and reopens the room to the lobby.
 */
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine.SceneManagement;
using TMPro;

public class CurrentRoomCanvas : MonoBehaviourPun
{
    [Header("Start Button")]
    public GameObject startButton;

    
    /// <summary>
    /// This is checked again on each enable, so the button follows whichever client is master at
    /// that moment.
    /// </summary>
    public void OnEnable()
    {
        if (!PhotonNetwork.IsMasterClient)
        {
            startButton.SetActive(false);
        }
        else 
        {
            startButton.SetActive(true);
        }
    }

    public void OnClickLeaveRoom()
    {
        PhotonNetwork.LeaveRoom();
        FindObjectOfType<UI_NavigationController>().OpenPreviousScreen();
    }

    public void PlayerLeftRoom()
    {
        // This undoes the close done once the room filled, so a new opponent can find and join the
        // room.
        PhotonNetwork.CurrentRoom.IsOpen = true;
        PhotonNetwork.CurrentRoom.IsVisible = true;        
    }
}
