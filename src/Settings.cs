/*
 * Keeps the game's settings in static fields and stores them as JSON in Settings_new.dat under
 * Application.persistentDataPath. SaveSettings packs the fields into a SettingsData and writes it.
 * LoadSettings reads the file back. If there is no file, it resets the defaults and picks the
 * language from the system language.
 */
using UnityEngine;
using System.IO;


public static class Settings
{
    public static float musicVolume = 0.4f;
    public static float audioVolume = 0.8f;
    public static bool voiceOn = true;
    public enum Language
    {
        English,
        Russian
    }

    /// <summary>
    /// This field has no initializer, so it reads English, the first enum value, until LoadSettings
    /// sets it.
    /// </summary>
    public static Language currentLanguage;

    public static void SaveSettings()
    {
        var data = new SettingsData(musicVolume, audioVolume, voiceOn, currentLanguage);
        File.WriteAllText(Application.persistentDataPath + "/Settings_new.dat", JsonUtility.ToJson(data));
    }

    public static void LoadSettings()
    {
        if (File.Exists(Application.persistentDataPath + "/Settings_new.dat"))
        {
            string json = File.ReadAllText(Application.persistentDataPath + "/Settings_new.dat");
            // The current values are put in first because FromJsonOverwrite writes only the fields
            // found in the JSON, so any field missing from the file keeps its present value.
            SettingsData data = new SettingsData(musicVolume, audioVolume, voiceOn, currentLanguage);
            // An ArgumentException from malformed JSON is swallowed, and loading goes on with
            // whatever values data holds.
            try
            {
                JsonUtility.FromJsonOverwrite(json, data);
            }
            catch (System.ArgumentException)
            {
            }
            musicVolume = data.musicVolume;
            audioVolume = data.audioVolume;
            voiceOn = data.voiceOn;
            currentLanguage = data.currentLanguage;
        }
        else
        {
            // These match the field initializers and are set again so that a missing file also
            // undoes changes made earlier in the session.
            musicVolume = 0.4f;
            audioVolume = 0.8f;
            voiceOn = true;
            if (Application.systemLanguage == SystemLanguage.Russian)
            {
                currentLanguage = Language.Russian;
            }
            else
            {
                currentLanguage = Language.English;
            }
        }
    }
}
