/*
 * Each frame, sets the target widget's aspect ratio to follow height in landscape and to free
 * otherwise, writing it only when it changes.
 */
using UnityEngine;

public class SmartBasedOn : MonoBehaviour {

	public UIWidget targetWidget;

	void Start () {
		SetBasedOn ();
	}
	
	void Update () {
		SetBasedOn();
	}

	void SetBasedOn()
	{
		if (targetWidget) {
			UIWidget.AspectRatioSource newAspect;
			if(Screen.width > Screen.height)
			{
				newAspect = UIWidget.AspectRatioSource.BasedOnHeight;
			}else{
				newAspect = UIWidget.AspectRatioSource.Free;
			}
			if(targetWidget.keepAspectRatio != newAspect)
			{

				targetWidget.keepAspectRatio = newAspect;
			}
		}

	}


}
