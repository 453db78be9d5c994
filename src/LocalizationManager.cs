using System.Collections.Generic; 
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;


// Helper class that handles localization
public class LocalizationManager : MonoBehaviour {

	// Static instance of LocalizationManager allows it to be accessed by any other script
	public static LocalizationManager instance;

	// Stores the localized text data by key/pair
	private Dictionary<string, string> localizedText;    

	// Missing file text - when you request a replacement language string that does not exist in the file
	private string missingTextString = "Localized Text not found";

    private bool isReady;

    private void Awake() {

        // Create static instance of LocalizationManager
        if (instance == null) {          
			// The first instance survives scene loads. Later copies destroy their own object.
			instance = this;
		} else if (instance != this) {
			// Destroy if we already have another instance. This is so that when we load a new scene, we don't create a new instance of LocalizationManager
			Destroy(gameObject);
		}

		// Makes it so that this object does not get destroyed when we load a new scene
		DontDestroyOnLoad(gameObject);

        // Every language other than English gets the Russian file.
        if(Settings.currentLanguage == Settings.Language.English)
        {
            LoadLocalizedText("/localizedText_en.json");
        } else
        {
            LoadLocalizedText("/localizedText_ru.json");
        }
	}

	// Load localized text from file
	// Called at the Awake() function above
    public void LoadLocalizedText(string fileName)
	{
		// New localized text instance (to be filled below)
		localizedText = new Dictionary<string,string>();

        // Builds an Android jar URL into the APK assets folder; other platforms read the file from
        // the streaming assets folder.
        string data_path = "jar:file://" + Application.dataPath + "!/assets" + fileName;


        string dataAsJson;

        if (Application.platform == RuntimePlatform.Android)
        {
            WWW reader = new WWW(data_path);
            // Busy-waits on the main thread until the request finishes, so the text is ready
            // before Awake returns.
            while (!reader.isDone) { }
            dataAsJson = reader.text;
        }
        else
        {
            dataAsJson = File.ReadAllText(Application.streamingAssetsPath + fileName);
        }
        
		// Create a new LocalizationData variable
		LocalizationData loadedData = UnityEngine.JsonUtility.FromJson<LocalizationData> (dataAsJson);

		// Fill the localized text instance with items from the file (key and localized string)
		for (int i = 0; i < loadedData.items.Length; i++) {
			// Dictionary.Add throws on a duplicate key, which aborts loading before isReady is
			// set.
			localizedText.Add (loadedData.items [i].key, loadedData.items [i].value);
		}

        isReady = true;

        ApplyLocalization();
	}

    public void ApplyLocalization()
    {
        // Also finds inactive and unloaded objects, so hidden texts switch language too.
        foreach (LocalizedTextMeshProText text in Resources.FindObjectsOfTypeAll<LocalizedTextMeshProText>())
        {
            text.UpdateLocalizedText();
        }
    }

	// Get the localized string from the key/value pair data structure
	public string GetLocalizedValue(string key) {

		// Result to return
		string result = missingTextString;

		// If we have this key in our localized text dictionary, then we replace the missing text string with it
		if (localizedText.ContainsKey(key)) {
			result = localizedText[key];
		}
			
		// Return string
		return result;
	}

	// Get the current status of initializing our localization manager
	public bool GetIsReady() {
		return isReady;
	}

}
