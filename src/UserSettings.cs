using UnityEngine;

public static class UserSettings {
	/// <summary>
	/// Sound is on unless SoundEnabled was saved as 0.
	/// </summary>
	public static bool SoundEnabled {
		get {
			return PlayerPrefs.GetInt("SoundEnabled", 1) == 1;
		}
	}
}
