/*
 * Shows a splash screen with the studio name and a "presents" caption in Russian or English,
 * depending on the system language. It fades the picture out, then loads scene 1 about three
 * seconds after start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PresentsWindow : MonoBehaviour {
	public GameObject sprPresent;
	public UILabel labNameCompany;
	public UILabel labPresents;

	private bool sceneLoading=false;
	private float timerStart=3;
	private SystemLanguage lang;

	void Start () {
		Time.timeScale = 1;
		lang = Application.systemLanguage;

		sceneLoading = false;
		timerStart = 3;

		sprPresent.SetActive (true);
		labNameCompany.text = "DalneRia3D";

		if(lang == SystemLanguage.Russian){
			labPresents.text = "представляет";
		}else{
			labPresents.text = "presents";
		}
		
	}

	void Update () {
		if(timerStart > 0){
			timerStart -= Time.deltaTime;

			// Alpha equals timerStart minus 1: it is full at 2 seconds left and zero at 1 second
			// left, so the picture is gone a second before the load.
			if(timerStart<=2){
				sprPresent.GetComponent<UITexture>().alpha = 1 - (2-timerStart);
			}

		}else{
			// sceneLoading keeps LoadScene to a single call.
			if(!sceneLoading){
				sceneLoading = true;
				SceneManager.LoadScene(1);
			}
		}
	}
}
