using UnityEngine;

/// <summary>
/// Menu inside a level: pause, the lost window, and the way back to the garage.
/// </summary>
public class NGameMenu : MonoBehaviour {
	public static NGameMenu Instance;

	public GameObject pauseWindow;
	public GameObject lostWindow;

	void Awake () {
		Instance = this;
	}

	public void OnPauseButton_Click () {
		Time.timeScale = 0;
		pauseWindow.SetActive(true);
	}

	public void OnLost () {
		lostWindow.SetActive(true);
	}

	public void OnResumeButton_Click () {
		Time.timeScale = 1;
		pauseWindow.SetActive(false);
	}

	public void OnGarageButton_Click () {
		// The pause must not carry over into the garage.
		Time.timeScale = 1;
		Application.LoadLevel(2);
	}
}
