/*
 * Shows a blinking banner message: ShowMessageAttetion sets the text and restarts the count, then
 * FixedUpdate toggles the label ten times, shown 1.5 s and hidden 0.5 s, before hiding both banner
 * and label.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinMessagControl : MonoBehaviour {

	public static WinMessagControl Instance;
	public UILabel labMessage;
	
	private float timerMig = 0.4f;
	private UISprite uiSpr;
	private bool mig;
	private int numMig;
	private bool texting;
	
	void Awake(){
		Instance = this;
		uiSpr = GetComponent<UISprite>();
	}

	void FixedUpdate(){
		if(mig){
			uiSpr.enabled = true;
			// The count restarts on each new message, so a new prompt gets a full ten toggles.
			if(numMig < 10){
				if(timerMig > 0){
					timerMig -= Time.deltaTime;
				}else{
					texting = !texting;
					if(texting){
						timerMig = 1.5f;
					}else{
						timerMig = 0.5f;
					}
					numMig ++;
					labMessage.gameObject.SetActive(texting);
				}
			}else{
				uiSpr.enabled = false;
				labMessage.gameObject.SetActive(false);
				mig = false;
			}
		}
	}
	
	public void ShowMessageAttetion(string str){
		labMessage.text = str;
		numMig = 0;
		mig = true;
	}
}
