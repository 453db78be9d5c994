/*
 * Fills a TextMeshProUGUI with the text LocalizationManager holds for key, on Start and whenever
 * ApplyLocalization calls UpdateLocalizedText.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(TextMeshProUGUI))]
public class LocalizedTextMeshProText : MonoBehaviour {

	public string key;

	void Start () {
        UpdateLocalizedText();
	}

    public void UpdateLocalizedText()
    {
        TextMeshProUGUI text = GetComponent<TextMeshProUGUI>();
        text.text = LocalizationManager.instance.GetLocalizedValue(key);
    }
}
