using UnityEngine;

/// <summary>
/// Keeps each value in PlayerPrefs under its key. Saving writes the preferences to disk at once,
/// unless the string form is told not to.
/// </summary>
public static class PersistentStorage {
	
	public static float loadData(string key, float defaultValue) {
		return PlayerPrefs.GetFloat(key, defaultValue);
	}
	
	public static int loadData(string key, int defaultValue) {
		return PlayerPrefs.GetInt(key, defaultValue);
	}
	
	public static string loadData(string key, string defaultValue) {
		return PlayerPrefs.GetString(key, defaultValue);
	}
	
	public static void saveData(string key, float value) {
		PlayerPrefs.SetFloat(key, value);
		PlayerPrefs.Save();
	}
	
	public static void saveData(string key, int value) {
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}
	
	public static void saveData(string key, string value) {
		saveData(key, value, true);
	}
	
	public static void saveData(string key, string value, bool saveNow) {
		PlayerPrefs.SetString(key, value);
		if(saveNow) {
			PlayerPrefs.Save();
		}
	}
}
