/*
 * A serializable snapshot of the four Settings values and the JSON shape that Settings writes and
 * reads. The constructor copies each argument into the field of the same name.
 */
using UnityEngine;

[System.Serializable]
public class SettingsData
{
    public float musicVolume;
    public float audioVolume;
    public bool voiceOn;
    public Settings.Language currentLanguage;

    public SettingsData(float _musicVolume, float _audioVolume, bool _voiceOn, Settings.Language _currentLanguage)
    {
        musicVolume = _musicVolume;
        audioVolume = _audioVolume;
        voiceOn = _voiceOn;
        currentLanguage = _currentLanguage;
    }
}
