/*
 * Holds a pack's three side fields and exposes its horizontal position and scale to the carousel.
 */
using UnityEngine;

public class Pack : MonoBehaviour
{
    public SideField demonSide;
    public SideField wizardSide;
    public SideField randomSide;

    public float AnchoredPositionX
    {
        get
        {
            // Anchored x, relative to the RectTransform's anchors, is what ChooseMenu centres on;
            // the setter keeps y.
            return GetComponent<RectTransform>().anchoredPosition.x;
        }
        set
        {
            GetComponent<RectTransform>().anchoredPosition = new Vector2(value, GetComponent<RectTransform>().anchoredPosition.y);
        }
    }

    public float PositionX
    {
        get
        {
            return transform.position.x;
        }
        set
        {
            // World x, used by drag moves; the Vector2 assignment keeps y and sets z to 0.
            transform.position = new Vector2(value, transform.position.y);
        }
    }

    public Vector2 Size
    {
        get
        {
            return transform.localScale;
        }
        set
        {
            transform.localScale = value;
        }
    }
}
