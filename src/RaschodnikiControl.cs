/*
 * Holds vehicle body meshes and two progress bars, and at start creates one crash flag per body
 * mesh.
 */
using UnityEngine;

public class RaschodnikiControl : MonoBehaviour {
	public MeshFilter[] bodys;
	[HideInInspector]
	public bool[] crashBody;

	public UIProgressBar barBenz;
	public UIProgressBar barBitost;

	// Use this for initialization
	void Start () {
		crashBody = new bool[bodys.Length];
	}
}
