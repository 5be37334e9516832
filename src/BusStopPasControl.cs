using UnityEngine;

/// <summary>
/// On each bus stop: its trigger collider, tagged busStop, is on only while the stop is the
/// current one. The child busPcgr holds the stop's passenger spawner.
/// </summary>
public class BusStopPasControl : MonoBehaviour {
	private Collider tagCollider;
	private SpawnerUnderBusStop spawner;

	void Awake () {
		tagCollider = GetComponent<Collider>();
		spawner = transform.FindChild("busPcgr").gameObject.GetComponent<SpawnerUnderBusStop>();
	}

	public void ActivePassengers () {
		tagCollider.enabled = true;
		spawner.SpawnPassengers();
	}

	public void DisableTagCollider () {
		tagCollider.enabled = false;
	}
}
