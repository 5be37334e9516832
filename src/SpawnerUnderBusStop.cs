using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Puts one to three waiting passengers at the stop. Once the doors open they walk to the bus
/// entrance; each one in is counted and removed, and when none is left the next stop is taken.
/// </summary>
public class SpawnerUnderBusStop : MonoBehaviour {
	public float speedWalk = 1.5f;

	private List<GameObject> passengers = new List<GameObject>();
	private Transform vhod;

	public void SpawnPassengers () {
		GameObject[] prefabs = SpawnPatrulPeshehods.Instance.charPrefabs;
		// Integer Random.Range excludes its maximum, so 1 to 3 passengers.
		int count = Random.Range(1, 4);
		for(int i = 0; i < count; i++){
			GameObject prefab = prefabs[Random.Range(0, prefabs.Length)];
			GameObject pass = Instantiate(prefab, transform.position + new Vector3(i, 0, 0), transform.rotation) as GameObject;
			passengers.Add(pass);
		}
	}

	public void SetTargetToPassengers () {
		vhod = FindObjectOfType<BusAI>().vhod;
	}

	void FixedUpdate () {
		if(vhod == null){
			return;
		}
		for(int i = passengers.Count - 1; i >= 0; i--){
			Transform pass = passengers[i].transform;
			pass.LookAt(vhod.position);
			pass.position = Vector3.MoveTowards(pass.position, vhod.position, speedWalk * Time.deltaTime);
			if((pass.position - vhod.position).sqrMagnitude <= 1f){
				BusController.Instance.PlusSumTranspoted();
				Destroy(passengers[i]);
				passengers.RemoveAt(i);
			}
		}
		if(passengers.Count == 0){
			vhod = null;
			BusController.Instance.CheckNextBusStop();
			BusController.Instance.ActiveCurBusStop();
		}
	}
}
