/*
 * Moves a menu coin between its start position, recorded in Start, and slots the choose menu
 * picks, easing it over 0.35 s and playing a drop sound on arrival.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Coin : MonoBehaviour
{
    public Vector2 defaultPosition;

    [HideInInspector]
    public bool byPlayer1;

    private void Start()
    {
        defaultPosition = Position;
    }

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

    public void ResetPosition()
    {
        StartCoroutine(ToPosition(defaultPosition));
    }

    /// <summary>
    /// Unlike ResetPosition, stops any running move first so the new target wins.
    /// </summary>
    public void MoveTo(Vector2 position)
    {
        StopAllCoroutines();
        StartCoroutine(ToPosition(position));
    }

    public IEnumerator ToPosition(Vector2 position)
    {
        float elapsedTime = 0;
        float time = 0.35f;
        while (elapsedTime < time)
        {
            // Lerping from the current position each frame eases the motion; the final line snaps
            // exactly to the target.
            this.transform.position = Vector3.Lerp(this.transform.position, position, elapsedTime / time);
            elapsedTime += Time.deltaTime;
            yield return null;
        }
        this.transform.position = position;
        Sounds.instance.DropToken();
    }
}
