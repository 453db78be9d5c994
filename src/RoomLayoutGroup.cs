using System.Collections.Generic;
using UnityEngine;
using Photon.Realtime;

/// <summary>
/// Keeps one RoomListing under this object for every room in the lobby's latest room list.
/// </summary>
public class RoomLayoutGroup : MonoBehaviour
{
    public GameObject roomListingPrefab;

    private readonly List<RoomListing> roomListings = new List<RoomListing>();

    public void RoomListUpdate(List<RoomInfo> roomList)
    {
        foreach (RoomListing listing in roomListings)
        {
            listing.Updated = false;
        }

        foreach (RoomInfo room in roomList)
        {
            if (room.RemovedFromList || !room.IsOpen || !room.IsVisible)
            {
                continue;
            }

            RoomListing listing = roomListings.Find(x => x.RoomName == room.Name);

            if (listing == null)
            {
                listing = Instantiate(roomListingPrefab, transform, false).GetComponent<RoomListing>();
                roomListings.Add(listing);
            }

            listing.SetRoomName(room.Name);
            listing.Updated = true;
        }

        // Rooms missing from the latest list are closed or gone.
        foreach (RoomListing listing in roomListings.FindAll(x => !x.Updated))
        {
            Destroy(listing.gameObject);
            roomListings.Remove(listing);
        }
    }
}
