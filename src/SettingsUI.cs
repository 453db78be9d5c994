/*
 * Drives the settings panel. When it is enabled, it copies the static Settings values into its
 * sliders and toggles. The public change methods write the player's edits back into Settings, and
 * disabling the panel saves them to disk. Voice on or off is shown with a slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsUI : MonoBehaviour
{
    public Slider musicVolumeSlider;
    public Slider audioVolumeSlider;
    public Slider voiceOnSlider;
    public Toggle englishToggle;
    public Toggle russianToggle;

    private void OnEnable()
    {
        musicVolumeSlider.value = Settings.musicVolume;
        audioVolumeSlider.value = Settings.audioVolume;

        if (Settings.voiceOn)
        {
            voiceOnSlider.value = 1f;
        }
        else
        {
            voiceOnSlider.value = 0f;
        }

        // Any language other than English turns on the Russian toggle.
        if (Settings.currentLanguage == Settings.Language.English)
        {
            englishToggle.isOn = true;
            russianToggle.isOn = false;
        }
        else
        {
            russianToggle.isOn = true;
            englishToggle.isOn = false;
        }
    }

    private void OnDisable()
    {
        Settings.SaveSettings();
    }

    public void MusicVolumeSliderChange()
    {
        Settings.musicVolume = musicVolumeSlider.value;
    }

    public void AudioVolumeSliderChange()
    {
        Settings.audioVolume = audioVolumeSlider.value;
    }

    public void VoiceOnSliderChanged()
    {
        // Only an exact 0 means off; any other value, such as 0.5, turns voice on.
        if (voiceOnSlider.value == 0f)
        {
            Settings.voiceOn = false;
        }
        else
        {
            Settings.voiceOn = true;
        }
    }

    public void ChangeLanguageToEnglish()
    {
        Settings.currentLanguage = Settings.Language.English;

        // The text is reloaded at once, but the language choice reaches disk only when OnDisable
        // calls SaveSettings.
        LocalizationManager.instance.LoadLocalizedText("/localizedText_en.json");

    }

    public void ChangeLanguageToRussian()
    {
        Settings.currentLanguage = Settings.Language.Russian;

        LocalizationManager.instance.LoadLocalizedText("/localizedText_ru.json");
    }
}
