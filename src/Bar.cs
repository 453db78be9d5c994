/*
 * Drives a fill bar with a numeric label and a floating delta text. SetNewValue reads the old
 * number back from linkedText, writes the new one and shows the difference. It then starts a
 * coroutine that steps the Image fill toward the mapped target once per frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Bar : MonoBehaviour
{
    public Image linkedBar;
    public Text linkedText;
    public Text animatedText;

    /// <summary>
    /// This is the fill for a value of zero, so an empty bar still shows a sliver; the remaining
    /// 0.8 is spread over 0..maxValue.
    /// </summary>
    private float minFillValue = 0.2f;

    [Header("Text Colors")]
    public Color normalColor;
    public Color overMaxColor;

    public int maxValue;

   

    /// <summary>
    /// Resets the bar to maxValue on every enable; the flag stops that reset from popping the delta
    /// text.
    /// </summary>
    void OnEnable()
    {
        recentlyEnabled = true;
        SetNewValue(maxValue);
    }

    private bool recentlyEnabled;


    public void SetNewValue(int newValue)
    {

        // linkedText must already hold an integer, because the previous value is parsed back from
        // it.
        int oldValue = int.Parse(linkedText.text);

        linkedText.text = newValue.ToString();

        if (newValue > oldValue)
        {
            animatedText.text = "+" + (newValue - oldValue);
        }
        else if (oldValue > newValue)
        {
            animatedText.text = "-" + (oldValue - newValue);
        }

        // Turning the object off and on restarts whatever plays on enable, which replays the popup
        // for each real change.
        if (!recentlyEnabled)
        {
            if(oldValue != newValue)
            {
                animatedText.gameObject.SetActive(false);
                animatedText.gameObject.SetActive(true);
            }
        }
        else
        {
            recentlyEnabled = false;
        }



        // The label keeps the raw value, shown in overMaxColor, while the fill is capped at full.
        if (newValue > maxValue)
        {
            newValue = maxValue;
            linkedText.color = overMaxColor;
        }
        else
        {
            linkedText.color = normalColor;
        }

        // Stopping first keeps two fill coroutines from stepping the same bar.
        StopAllCoroutines();
        StartCoroutine(GraduateFillAmountChange(newValue));
    }

    private IEnumerator GraduateFillAmountChange(float newValue)
    {
        // With maxValue 30 and a value of 15: 0.2 + 15 * 0.8 / 30 = 0.6.
        float newFillAmount = minFillValue + newValue * (1 - minFillValue) / maxValue; 

        // The fill moves 0.01 per frame and snaps once it is within 0.1. Going from 1.0 to 0.6
        // therefore takes about 31 frames before the snap.
        while (linkedBar.fillAmount != newFillAmount)
        {
            
            if(linkedBar.fillAmount < newFillAmount)
            {
                linkedBar.fillAmount += 0.01f;
            }
            else
            {
                linkedBar.fillAmount -= 0.01f;
            }

            if (Mathf.Abs(linkedBar.fillAmount - newFillAmount) < 0.1f)
            {
                linkedBar.fillAmount = newFillAmount;
                
            }

            yield return null;
        }
    }
}
