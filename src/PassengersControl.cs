using UnityEngine;

/// <summary>
/// The taxi's passenger: waits until the taxi comes near, walks to it and boards, and then the
/// destination is set.
/// </summary>
public class PassengersControl : MonoBehaviour {
	public Transform _target;
	public float distanceNear = 15f;
	public float speedWalk = 1.5f;

	void FixedUpdate () {
		// Only the passenger of the order being served comes; a cancelled one waits until it goes.
		if(TaxiController.Instance.wstate != TaxiController.WorkState.FindPassenger || TaxiController.Instance.arrowTarget != transform){
			return;
		}
		float dist = Vector3.Distance(transform.position, _target.position);
		if(dist < distanceNear){
			transform.LookAt(_target.position);
			transform.position = Vector3.MoveTowards(transform.position, _target.position, speedWalk * Time.deltaTime);
			if(dist <= 1f){
				TaxiController.Instance.GenerateFinishPoint();
				Destroy(gameObject);
			}
		}
	}
}
