// Stand-in for the secure-prefs helper the game calls: values are kept plainly in PlayerPrefs under
// the same key.
using UnityEngine;

public static class SPlayerPrefs
{
	public static int GetInt(string key) { return PlayerPrefs.GetInt(key); }
	public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
}
