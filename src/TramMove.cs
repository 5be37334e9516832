using UnityEngine;

/// <summary>
/// Moves the tram forward along its line at KMH, the speed the driver sets. A derailment stops it
/// for good.
/// </summary>
public class TramMove : MonoBehaviour {
	public float KMH;
	private bool crashed;

	public void SetSpeed (float kmh) {
		if(!crashed){
			KMH = kmh;
		}
	}

	void FixedUpdate () {
		transform.position += transform.forward * (KMH / 3.6f) * Time.deltaTime;
	}

	public void CrashBleya () {
		crashed = true;
		KMH = 0;
	}
}
