using UnityEngine;

/// <summary>
/// On each car prefab: the garage hands it the fuel and repair bars.
/// </summary>
public class InitialisationParametrs : MonoBehaviour {
	public UISlider barBenz;
	public UISlider barRemont;
}
