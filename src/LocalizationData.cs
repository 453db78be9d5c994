using System;

// Maps to the JSON object in the localization file.
[Serializable]
public class LocalizationData {
	/// <summary>
	/// Field names must match the JSON keys for JsonUtility to fill them.
	/// </summary>
	public LocalizationItem[] items;
}

// A single localization entry as a key/value pair.
[Serializable]
public class LocalizationItem {
	public string key;
	public string value;
}
