/*
 * Sets local scale to pressedScale on press and restores the scale captured in Awake on release.
 */
using UnityEngine;

public class ButtonEventControl : MonoBehaviour {

	public Vector3 pressedScale;
	Vector3 startScale;
	// Use this for initialization
	void Awake () {
		startScale = transform.localScale;
	}
	
	public void OnPress()
	{
		transform.localScale = pressedScale;
	}

	public void OnRelease()
	{
		transform.localScale = startScale;
	}
}
