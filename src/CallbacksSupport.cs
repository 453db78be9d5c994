/*
 * Receives Photon lobby and room callbacks and passes them to the lobby UI: room list changes go
 * to the room layout group, and joining a room fills the player list and opens the room screen.
 */
using UnityEngine;
using Photon.Pun;
using System.Collections.Generic;
using Photon.Realtime;

public class CallbacksSupport : MonoBehaviourPunCallbacks
{
    public GameObject roomScreen;

    [Header("Layout Groups")]
    public RoomLayoutGroup roomLayoutGroup;
    public PlayerLayoutGroup playerLayoutGroup;

    [Header("UI Navigation")]
    public UI_NavigationController uiNavigationController;

    public override void OnRoomListUpdate(List<RoomInfo> roomList)
    {
        //Sends data to room layout group to handle it there
        roomLayoutGroup.RoomListUpdate(roomList);
    }

    public override void OnJoinedRoom()
    {
        // Joining while a match is running leaves the lobby UI untouched.
        if(!GameManager.instance.gameStarted)
        {
            playerLayoutGroup.JoinedRoom();

            uiNavigationController.OpenScreen(roomScreen);
        }
    }
}
