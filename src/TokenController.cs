/*
 * Lets the player 1, player 2 or AI token be dragged onto a pack's side field on the choose menu.
 * A drop on a field records the side on the token and in the game setup and moves the token to its
 * slot. For player 2 or the AI it also resets the other token and sets the game type. Dropping
 * elsewhere, or a reset, sends the token home and clears its side. Each drop or reset makes the
 * menu recompute coins, highlights and the play button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class TokenController : MonoBehaviour, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// Any value other than Player1 or Player2 makes this token act as the AI token.
    /// </summary>
    public PlayerType player;

    private Vector2 defaultPosition;
    private Transform defaultParent;

    [HideInInspector]
    public PlayerSide chosenSide = PlayerSide.NoChosen;

    public Vector2 Position
    {
        get
        {
            return transform.position;
        }
        set
        {
            transform.position = value;
        }
    }

    private void Start()
    {
        // World position and parent are captured at start so drops and resets can restore them.
        defaultPosition = transform.position;
        defaultParent = transform.parent;
    }

    public void OnDrag(PointerEventData eventData)
    {
        // While dragging, the token sits under the menu's drag area, scaled by 1.2, at the mouse's
        // world point.
        transform.SetParent(ChooseMenu.instance.dragArea);
        transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        Position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        transform.localScale = new Vector3(1f, 1f, 1f);
        transform.SetParent(defaultParent);

        // The object under the pointer at release decides the drop; nothing, or an object without
        // a SideField, counts as a miss.
        GameObject dropTarget = eventData.pointerCurrentRaycast.gameObject;
        SideField sideField = dropTarget != null ? dropTarget.GetComponent<SideField>() : null;

        if (sideField != null)
        {
            // The token keeps the raw side, Random included, for the menu, while the game receives
            // Side. A Random field is therefore resolved to Demons or Wizards at the moment of
            // each drop.
            chosenSide = sideField.RealSide;

            if (player == PlayerType.Player1)
            {
                StartCoroutine(ToPosition(sideField.tokenPositionPlayer_1.position));
                Controller.instance.game.firstPlayerSide = sideField.Side;
            }
            else if (player == PlayerType.Player2)
            {
                StartCoroutine(ToPosition(sideField.tokenPositionPlayer_2.position));
                Controller.instance.game.secondPlayerSide = sideField.Side;
                Controller.instance.game.type = GameType.PvP;
                // Player 2 and the AI share the second slot, so placing one sends the other home,
                // and the game type follows the last one placed.
                ChooseMenu.instance.tokenAI.ResetPosition();
            }
            else
            {
                StartCoroutine(ToPosition(sideField.tokenPositionPlayer_2.position));
                Controller.instance.game.secondPlayerSide = sideField.Side;
                Controller.instance.game.type = GameType.PvE;
                ChooseMenu.instance.tokenPlayer_2.ResetPosition();
            }
        }
        else
        {
            ResetPosition();
        }

        ChooseMenu.instance.UpdateChooseMenu();
    }

    /// <summary>
    /// chosenSide is cleared and the menu updated right away, so highlights change before the token
    /// arrives.
    /// </summary>
    public void ResetPosition()
    {
        StartCoroutine(ToPosition(defaultPosition));
        chosenSide = PlayerSide.NoChosen;
        ChooseMenu.instance.UpdateChooseMenu();
    }

    private IEnumerator ToPosition(Vector2 position)
    {
        float elapsedTime = 0;
        float time = 0.35f;
        while (elapsedTime < time)
        {
            // Same easing as Coin: lerp from the current position each frame, snap at the end and
            // play the drop sound.
            this.transform.position = Vector3.Lerp(this.transform.position, position, elapsedTime / time);
            elapsedTime += Time.deltaTime;
            yield return null;
        }
        this.transform.position = position;
        Sounds.instance.DropToken();
    }
}
