/*
 * When enabled, loads the settings from disk and applies the music and sound volumes to the two
 * assigned AudioSources.
 */
using UnityEngine;

public class SettingsStartUp : MonoBehaviour
{
    public AudioSource musicAudioSource;
    public AudioSource soundsAudioSource;

    private void OnEnable()
    {
        Settings.LoadSettings();
        musicAudioSource.volume = Settings.musicVolume;
        soundsAudioSource.volume = Settings.audioVolume;
    }
}
