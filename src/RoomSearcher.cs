/*
 * Filters the lobby's room rows by the input field text, showing only rows whose name contains
 * that text, ignoring case.
 */
using UnityEngine;
using TMPro;

[RequireComponent(typeof(TMP_InputField))]
public class RoomSearcher : MonoBehaviour
{
    [Header("Transorm parent of room prefabs")]
    public Transform roomsParent;

    private TMP_InputField searchText;

    private void Awake()
    {
        searchText = GetComponent<TMP_InputField>();
    }

    public void ApplySearch()
    {
        // Passing true includes inactive rows, so rows hidden by an earlier search can show again;
        // empty text matches every row.
        var roomListings = roomsParent.GetComponentsInChildren<RoomListing>(true);

        foreach(var room in roomListings)
        {

            Debug.Log(searchText.text.ToLower());
            Debug.Log(room.RoomName.ToLower());

            room.gameObject.SetActive(room.RoomName.ToLower().Contains(searchText.text.ToLower()));
        }
    }
    
}
