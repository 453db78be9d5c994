/*
 * Handles pointer input on a card in hand. A short tap shows the card, holding it enlarges it and
 * lifts it clear of the finger, and dragging it near the board centre plays it; otherwise it
 * glides back to its slot. Playing reparents the card to the centre, records it in the history,
 * destroys its slot, reveals its face and runs Card.Execute. In online games the slot index is
 * also sent first. Each handler ignores input while the card is not Available.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

[RequireComponent(typeof(Card))]
public class CardController : MonoBehaviour, IDragHandler, IBeginDragHandler, IPointerDownHandler, IPointerUpHandler
{
    public AudioClip cardSound;

    private Card card;
    /// <summary>
    /// These offsets move an enlarged, held card so the finger does not cover it. For any player
    /// other than Player1 they are negated, which mirrors the shift.
    /// </summary>
    private const float fingerVerticalOffset = 2.5f;
    private const float fingerHorizontalOffset = -1.5f;
    private const float cardSpeedToMove = 15f; // Speed at which card moves to the position if doesnt achive it

    private float pointerHoldTimer;
    private float pointerHoldTimerScaleThreshold = 0.5f;

    [HideInInspector]
    public GameObject cardSlot;
    
    private bool isOnDrag;

    // Start is called before the first frame update
    void Start()
    {
        card = GetComponent<Card>();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (card.Available)
        {
            // Cancels the hold timer and any move in progress so they do not fight the drag.
            StopAllCoroutines();

            isOnDrag = true;

            transform.SetParent(GameManager.instance.dragArea);

            transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);

            CardHolder.instance.ChangeState(true);
        }
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        if (card.Available)
        {
            StartCoroutine("PointerHoldTimer");
        }
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        if (card.Available)
        {
            StopAllCoroutines();

            // A release within 0.5 s without dragging counts as a tap. After a drag, the card is
            // played if it lies within 2 world units of the centre. A long press without a drag
            // only returns the card to its slot.
            if (pointerHoldTimer < pointerHoldTimerScaleThreshold && !isOnDrag)
            {
                GameManager.instance.ShowCard(card);
            }
            else if (isOnDrag)
            {
                if (card.Available)
                {
                    if (Vector2.Distance(transform.position, GameManager.instance.centre.position) < 2)
                    {
                        Use();
                    }
                    else
                    {
                        ResetPosition();
                    }
                }

                CardHolder.instance.ChangeState(false);
            }
            else
            {
                ResetPosition();
            }

            // Reset so the next press starts timing from zero.
            pointerHoldTimer = 0f;
        }
    }
    public void OnDrag(PointerEventData eventData)
    {
        // Moves a quarter of the way toward the pointer on each drag event, which smooths the
        // motion.
        if (card.Available)
            transform.position = Vector3.Lerp(transform.position, new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, 0f), 0.25f);
    }
    public void Use()
    {
        if (Controller.instance.game.type == GameType.PvPMultiplayer)
        {
            // The slot's position among its siblings identifies the card and is sent as a byte
            // before the local play.
            MultiplayerCardUser.instance.UseCard((byte)cardSlot.transform.GetSiblingIndex());
        }

        UseCard();
    }
    public void UseCard()
    {
        transform.localScale = new Vector3(1, 1, 1);

        GameManager.instance.gamePhaseController.ExecutionPhase();
        GameManager.instance.cardHistory.CardUsed(GetComponent<Card>());

        // Reparenting before the slot is destroyed keeps the card from being destroyed with the
        // slot if it was still its child.
        transform.SetParent(GameManager.instance.centre);
        StartCoroutine(MoveCardToPosition(GameManager.instance.centre.position));

        if (cardSlot) Destroy(cardSlot);

        if (Settings.voiceOn)
        {
            Sounds.instance.audioSource.PlayOneShot(cardSound);
        }
        EnableCardImage();
        ExecuteCard();
        // Disabling the component stops further pointer events, but the move coroutine started
        // above keeps running.
        enabled = false;
    }
    private void ResetPosition()
    {
        transform.localScale = new Vector3(1, 1, 1);

        StartCoroutine(MoveCardToPosition(cardSlot.transform.position));
        transform.SetParent(cardSlot.transform);

        isOnDrag = false;
    }
    public void MoveTo(Vector2 position)
    {
        StartCoroutine(MoveCardToPosition(position));
    }
    public void EnableCardImage()
    {
        GetComponent<Image>().sprite = card.cardImage;

        TextMeshProUGUI[] cardNums = GetComponentsInChildren<TextMeshProUGUI>();

        foreach (TextMeshProUGUI num in cardNums)
        {
            num.enabled = true;
        }
    }

    public void ExecuteCard()
    {
        card.Execute();
    }

    IEnumerator MoveCardToPosition(Vector2 targetPosition)
    {
        // The step is fixed from the first frame's deltaTime: at 60 fps, 15 × 0.0167 ≈ 0.25 units
        // per frame. Once within 0.1 units, the card snaps to the target.
        float step = cardSpeedToMove * Time.deltaTime;

        while (Vector2.Distance(transform.position, targetPosition) > 0.1f)
        {
            transform.position = Vector2.MoveTowards(transform.position, targetPosition, step);

            if (Vector2.Distance(transform.position, targetPosition) < 0.1f)
            {
                transform.position = targetPosition;
            }

            yield return null;
        }
    }

    IEnumerator PointerHoldTimer()
    {
        while (true)
        {
            pointerHoldTimer += Time.deltaTime;

            // After 0.5 s held without dragging, the card grows to 1.8 scale, shifts by the finger
            // offsets and stops this timer by name. The timer stays above the threshold, so the
            // release takes the return-to-slot branch.
            if (pointerHoldTimer >= pointerHoldTimerScaleThreshold && card.Available && !isOnDrag)
            {
                transform.localScale = new Vector3(1.8f, 1.8f, 1.8f);

                if (GameManager.instance.CurrentPlayer == GameManager.instance.Player1)
                {
                    StartCoroutine(MoveCardToPosition(new Vector2(transform.position.x + fingerHorizontalOffset, transform.position.y + fingerVerticalOffset)));
                }
                else
                {
                    StartCoroutine(MoveCardToPosition(new Vector2(transform.position.x - fingerHorizontalOffset, transform.position.y - fingerVerticalOffset)));
                }
                StopCoroutine("PointerHoldTimer");
            }

            yield return null;
        }
    }
}
