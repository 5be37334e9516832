using UnityEngine;

namespace CustomRoadNavigation {
/// <summary>
/// Serializable so the visual transform and its edge show in the inspector.
/// </summary>
[System.Serializable]
public class Road  {

	//used to visualize the track
	public Transform tForm;

	//the data for what edge it connects to

	public Edge  outgoingLines;

}
	}
