using UnityEngine;

/// <summary>
/// The drop zone in the centre of the play field, shown only while a card is being dragged.
/// </summary>
public class CardHolder : MonoBehaviour
{
    public static CardHolder instance;

    public GameObject dropZone;

    private void Awake()
    {
        instance = this;
    }

    public void ChangeState(bool cardDragged)
    {
        dropZone.SetActive(cardDragged);
    }
}
