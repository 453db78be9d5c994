/*
 * Runs the pack carousel and side picker shown before a game. Change slides every pack so the
 * selected one sits at anchored x 0, fading and shrinking the others by their distance, and
 * updates the pagers and arrow buttons. Drags move the packs with the pointer, and Select turns
 * the release into a step for Change. Tokens call UpdateChooseMenu after each drop or reset to
 * place the coins, highlight chosen sides on the selected pack and enable the play button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ChooseMenu : MonoBehaviour, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// Set in Awake; tokens and OnEnable reach the menu through it.
    /// </summary>
    public static ChooseMenu instance;

    public int selectedPack;
    public List<Pack> packs = new List<Pack>();

    [Header("Arrow")]
    public Button back;
    public Button next;

    [Header("Pagers")]
    public List<Image> pagers = new List<Image>();
    public Sprite pagerActive;
    public Sprite pagerNoactive;

    [Header("Other")]
    private bool change;

    [Header("Area")]
    public Transform dragArea;
    public Transform tokenArea;

    [Header("Coins")]
    public Coin demonCoin;
    public Coin wizardCoin;

    [Header("Tokens")]
    public TokenController tokenPlayer_1;
    public TokenController tokenPlayer_2;
    public TokenController tokenAI;

    [Header("Let's Play Button")]
    public Button letsPlayButton;

    private void Awake()
    {
        instance = GetComponent<ChooseMenu>();
    }

    private void OnEnable()
    {
        // From any index in 0..2, a step of -2 clamps to 0, so the menu reopens on the first pack;
        // e.g. 1 → -1 → 0.
        instance.Change(-2);
    }

    /// <summary>
    /// Moves the selection by step; 0 re-centres the current pack after a drag.
    /// </summary>
    public void Change(int step)
    {
        if (!change)
        {
            selectedPack += step;
            selectedPack = Mathf.Clamp(selectedPack, 0, 2);

            // Invoke delays the token reset by 0.1 s. Each token's reset also reruns
            // UpdateChooseMenu, so coins and highlights follow the new pack.
            Invoke("ClearTokens", 0.1f);

            //move packs
            if (step != 0)
            {
                // The offset is read once, before any slide starts, and every pack moves by it.
                // This keeps the spacing and lands the selected pack at 0; e.g. a selected pack at
                // 840 moves all packs by -840.
                float offset = packs[selectedPack].AnchoredPositionX;
                foreach (var p in packs)
                {
                    StartCoroutine(ChangePack(p, -offset));
                }
            }
            else
            {
                float offset = packs[selectedPack].AnchoredPositionX;
                foreach (var p in packs)
                {
                    StartCoroutine(ChangePack(p, -offset));
                }
            }
        }

        SelectPager();

        if (selectedPack <= 0) { back.interactable = false; }
        else { back.interactable = true; }

        if (selectedPack >= packs.Count - 1) { next.interactable = false; }
        else { next.interactable = true; }
    }

    public void SelectPager()
    {
        // Setting every pager to the inactive sprite first leaves exactly one active sprite, at
        // selectedPack.
        foreach (var p in pagers)
        {
            p.sprite = pagerNoactive;
        }

        pagers[selectedPack].sprite = pagerActive;
    }

    /// <summary>
    /// Moves a pack in world x by offset, a tenth per frame over ten frames, and refreshes alpha
    /// and scale from its anchored distance to centre. OnDrag starts one of these per pack for each
    /// drag event.
    /// </summary>
    public IEnumerator ChangePackPosition(Pack pack, float offset)
    {
        for (int i = 0; i < 10; ++i)
        {
            pack.PositionX += offset / 10f;

            // Alpha and scale fall linearly with distance from anchored x 0: 1 at 0, 0.5 at ±420,
            // 0 at ±840.
            float size = (840 - Mathf.Abs(pack.AnchoredPositionX)) / 840;
            pack.GetComponent<CanvasGroup>().alpha = (840 - Mathf.Abs(pack.AnchoredPositionX)) / 840;
            pack.Size = new Vector2(size, size);

            yield return null;
        }
    }

    /// <summary>
    /// Picks the snap from how far the selected pack sits from centre: over 1050 aims two packs
    /// away, over 150 one, otherwise it re-centres. A pack pushed right (positive x) selects
    /// earlier packs. A step from the first or last pack toward the outside becomes 0. Example: the
    /// selected pack at x 300 gives step -1, which becomes 0 at index 0.
    /// </summary>
    public void Select()
    {
        if (Mathf.Abs(packs[selectedPack].AnchoredPositionX) > 1050f)
        {
            int step = packs[selectedPack].AnchoredPositionX > 0 ? -2 : 2;

            if (step == -2 && selectedPack == 0 || step == 2 && selectedPack == packs.Count - 1)
            {
                step = 0;
            }

            Change(step);
        }
        else if (Mathf.Abs(packs[selectedPack].AnchoredPositionX) > 150)
        {
            int step = packs[selectedPack].AnchoredPositionX > 0 ? -1 : 1;

            if (step == -1 && selectedPack == 0 || step == 1 && selectedPack == packs.Count - 1)
            {
                step = 0;
            }

            Change(step);
        }
        else
        {
            Change(0);
        }
    }

    /// <summary>
    /// A drag over the carousel moves the packs with the pointer; releasing it snaps them.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        foreach (var p in packs)
        {
            StartCoroutine(ChangePackPosition(p, eventData.delta.x));
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        Select();
    }

    /// <summary>
    /// Slides a pack's anchored position linearly from its current x to x + offset over 0.35 s,
    /// refreshing alpha and scale each frame. It then sets the exact end; y is held at 0.
    /// </summary>
    public IEnumerator ChangePack(Pack pack, float offset)
    {
        float elapsedTime = 0;
        float time = 0.35f;

        Vector3 startingPos = new Vector3(pack.AnchoredPositionX, 0, 0);
        Vector3 newPosition = new Vector3(pack.AnchoredPositionX + offset, 0, 0);
        while (elapsedTime < time)
        {
            pack.GetComponent<RectTransform>().anchoredPosition = Vector3.Lerp(startingPos, newPosition, (elapsedTime / time));

            float size = (840 - Mathf.Abs(pack.AnchoredPositionX)) / 840;
            pack.GetComponent<CanvasGroup>().alpha = (840 - Mathf.Abs(pack.AnchoredPositionX)) / 840;
            pack.Size = new Vector2(size, size);

            elapsedTime += Time.deltaTime;

            // Raised every frame and lowered when a slide ends, so Change stays blocked during the
            // animation.
            change = true;
            yield return null;
        }
        change = false;
        pack.GetComponent<RectTransform>().anchoredPosition = newPosition;
    }

    private void ClearTokens()
    {
        tokenPlayer_1.ResetPosition();
        tokenPlayer_2.ResetPosition();
        tokenAI.ResetPosition();
    }

    /// <summary>
    /// Both coins are first sent home, and MoveTo stops that return for any coin then placed.
    /// Player 1 takes the demon coin for Demons or Random and the wizard coin for Wizards. The
    /// second player, Player 2 or AI, takes the coin player 1 does not hold.
    /// </summary>
    public void UpdateChooseMenu()
    {
        wizardCoin.ResetPosition();
        demonCoin.ResetPosition();

        //Coins update
        if (tokenPlayer_1.chosenSide == PlayerSide.Demons)
        {
            demonCoin.MoveTo(packs[selectedPack].demonSide.coinPositionPlayer_1.position);
            demonCoin.byPlayer1 = true;
            wizardCoin.byPlayer1 = false;
        }
        else if (tokenPlayer_1.chosenSide == PlayerSide.Wizards)
        {
            wizardCoin.MoveTo(packs[selectedPack].wizardSide.coinPositionPlayer_1.position);
            wizardCoin.byPlayer1 = true;
            demonCoin.byPlayer1 = false;
        }
        else if (tokenPlayer_1.chosenSide == PlayerSide.Random)
        {
            demonCoin.MoveTo(packs[selectedPack].randomSide.coinPositionPlayer_1.position);
            demonCoin.byPlayer1 = true;
            wizardCoin.byPlayer1 = false;
        }
        else 
        {
            demonCoin.byPlayer1 = false;
            wizardCoin.byPlayer1 = false;
        }

        // Example: player 1 on Random holds the demon coin, so a second player on Random gets the
        // wizard coin at the random field's second coin slot.
        if (tokenPlayer_2.chosenSide == PlayerSide.Demons || tokenAI.chosenSide == PlayerSide.Demons)
        {
            if (!demonCoin.byPlayer1)
            {
                demonCoin.MoveTo(packs[selectedPack].demonSide.coinPositionPlayer_2.position);
            }
            else
            {
                wizardCoin.MoveTo(packs[selectedPack].demonSide.coinPositionPlayer_2.position);
            }
        }
        else if (tokenPlayer_2.chosenSide == PlayerSide.Wizards || tokenAI.chosenSide == PlayerSide.Wizards)
        {
            if (!wizardCoin.byPlayer1)
            {
                wizardCoin.MoveTo(packs[selectedPack].wizardSide.coinPositionPlayer_2.position);
            }
            else
            {
                demonCoin.MoveTo(packs[selectedPack].wizardSide.coinPositionPlayer_2.position);
            }
        }
        else if (tokenPlayer_2.chosenSide == PlayerSide.Random || tokenAI.chosenSide == PlayerSide.Random)
        {
            if (!wizardCoin.byPlayer1)
            {
                wizardCoin.MoveTo(packs[selectedPack].randomSide.coinPositionPlayer_2.position);
            }
            else
            {
                demonCoin.MoveTo(packs[selectedPack].randomSide.coinPositionPlayer_2.position);
            }
        }

        //Mark sides
        MarkSelectedDecks();

        //Let's Play Button update
        CheckLetsPlayButton();
    }

    /// <summary>
    /// A side of the selected pack is drawn at full colour if any token chose it and greyed to 0.4
    /// otherwise; other packs keep their colours.
    /// </summary>
    private void MarkSelectedDecks()
    {
        if (tokenPlayer_1.chosenSide == PlayerSide.Demons || tokenPlayer_2.chosenSide == PlayerSide.Demons || 
            tokenAI.chosenSide == PlayerSide.Demons)
        {
            packs[selectedPack].demonSide.GetComponent<Image>().color = new Color(1, 1, 1);
        }
        else
        {
            packs[selectedPack].demonSide.GetComponent<Image>().color = new Color(0.4f, 0.4f, 0.4f);
        }


        if (tokenPlayer_1.chosenSide == PlayerSide.Wizards || tokenPlayer_2.chosenSide == PlayerSide.Wizards ||
            tokenAI.chosenSide == PlayerSide.Wizards)
        {
            packs[selectedPack].wizardSide.GetComponent<Image>().color = new Color(1, 1, 1);
        }
        else
        {
            packs[selectedPack].wizardSide.GetComponent<Image>().color = new Color(0.4f, 0.4f, 0.4f);
        }


        if (tokenPlayer_1.chosenSide == PlayerSide.Random || tokenPlayer_2.chosenSide == PlayerSide.Random ||
            tokenAI.chosenSide == PlayerSide.Random)
        {
            packs[selectedPack].randomSide.GetComponent<Image>().color = new Color(1, 1, 1);
        }
        else
        {
            packs[selectedPack].randomSide.GetComponent<Image>().color = new Color(0.4f, 0.4f, 0.4f);
        }
    }

    /// <summary>
    /// Play needs player 1 on a side plus either player 2 or the AI.
    /// </summary>
    private void CheckLetsPlayButton()
    {
        if (tokenPlayer_1.chosenSide != PlayerSide.NoChosen && (tokenPlayer_2.chosenSide != PlayerSide.NoChosen
               || tokenAI.chosenSide != PlayerSide.NoChosen))
        {
            letsPlayButton.interactable = true;
        }
        else
        {
            letsPlayButton.interactable = false;
        }
    }
}
