using UnityEngine;

public class RotatePodium : MonoBehaviour {

	public Swipe mySwipe;
	public float speed = 10;
	private float direction;
	private Transform _tform;
	private float dist;
	private float swipeSum;
	
	// Use this for initialization
	void Start () {
		_tform = transform;
	}
	
	void FixedUpdate () {
		direction = mySwipe.input.x + 0.1f*Time.deltaTime;
		_tform.eulerAngles = new Vector3(-90, dist, 0);
		// swipeSum sums swipe input plus a small drift, and dist eases toward -swipeSum, so the
		// podium lags behind the swipe.
		swipeSum +=  direction*speed;
		dist= Mathf.Lerp(dist, -swipeSum, Time.deltaTime);
	}
}
