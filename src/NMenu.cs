using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Main menu. The settings controls read State and show themselves only in Settings.
/// </summary>
public class NMenu : MonoBehaviour {
	public static NMenu Instance;

	public enum NMenuState{
		Main,
		Settings
	}
	public NMenuState State;

	void Awake () {
		Instance = this;
		State = NMenuState.Main;
	}

	public void OnSettingsButton_Click () {
		State = NMenuState.Settings;
	}

	public void OnBackButton_Click () {
		State = NMenuState.Main;
	}

	public void OnPlayButton_Click () {
		//open garage
		SceneManager.LoadScene(2);
	}
}
