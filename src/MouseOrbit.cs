	/*
	 * Drives the camera in three modes cycled by ButtonCam_Click: an orbit around target steered
	 * by one-finger drags and pinch zoom, a limited look-around from pivotInsdie, and a fixed view
	 * copied from pivotInside2. The first two modes ease the position toward the goal with a Lerp
	 * each LateUpdate and set the rotation directly. Each mode also sets the active state of
	 * another assigned GameObject, hiding it only in mode 1.
	 */
	using UnityEngine;

	/// <summary>
	/// Mouse orbit.
	/// </summary>
	public class MouseOrbit : MonoBehaviour {

		public Transform target;
		public float distance = 4.0f;
		public int cameraSpeed = 1;
		public float xSpeed = 40.0f;
		public float ySpeed = 20.0f;
		public float pinchSpeed = 20.0f;
		
		public int yMinLimit = 10;
		public int yMaxLimit = 80;
		
		public float minDistance = 2f;
		public float maxDistance = 4f;
		
		private float lastDist = 0;
		private float curDist = 0;

		private Touch touch;
		private float x = 0.0f;
		private float y = 0.0f;
		private Transform _tform;

		public Transform pivotInsdie;
		public Transform pivotInside2;
		int curCam=0;		// 0-нормальная, 1-за половину вагона, 2 - из кабины

		public GameObject vodilaBoris;
		
		void Start () {
			_tform = transform;
			Vector3 angles = transform.eulerAngles;
			x = angles.y;
			y = angles.x;
		}
		
		void LateUpdate() {
			if (curCam == 0) {
				// Clamping happens before this frame's pinch input, so the distance used for the
				// position below can stray past the limits until the next frame clamps it.
				distance = Mathf.Clamp (distance, minDistance, maxDistance);
				
				if (Input.touchCount == 1) {
					if (Input.GetTouch (0).phase == TouchPhase.Moved) {
						touch = Input.GetTouch (0);
						// Only drags on the left two-thirds of the screen steer; integer division
						// means a width of 1000 pixels gives a boundary of 666.
						if (touch.position.x < Screen.width / 3 * 2) {
							x += touch.deltaPosition.x * xSpeed * 0.02f;
							y -= touch.deltaPosition.y * ySpeed * 0.02f;
						}
					}
				}

				if (Input.touchCount > 1) {
					if (Input.GetTouch (0).phase == TouchPhase.Moved || Input.GetTouch (1).phase == TouchPhase.Moved) {
						Touch touchZero = Input.GetTouch (0);
						Touch touchOne = Input.GetTouch (1);
						curDist = Vector2.Distance (touchZero.position, touchOne.position);
						
						
						// Fingers moving apart zoom in by the distance between the two finger
						// deltas; lastDist persists between gestures, so the first frame of a new
						// pinch compares against the previous gesture's spacing.
						if (curDist > lastDist) {
							distance -= Vector2.Distance (touchZero.deltaPosition, touchOne.deltaPosition) * pinchSpeed / 10f;
						} else {
							distance += Vector2.Distance (touchZero.deltaPosition, touchOne.deltaPosition) * pinchSpeed / 10f;
						}
						lastDist = curDist;
					}
				}
				
				y = ClampAngle (y, yMinLimit, yMaxLimit);
				
				Quaternion rotation = Quaternion.Euler (y, x, 0);
				
				
				Vector3 position = rotation * new Vector3 (0.0f, 0.0f, -distance) + target.position;
				// Moves a fraction cameraSpeed * deltaTime of the remaining gap each frame, so the
				// camera trails its goal.
				_tform.position = Vector3.Lerp (_tform.position, position, cameraSpeed * Time.deltaTime);
				_tform.rotation = rotation;

				vodilaBoris.SetActive(true);
			}

			if (curCam == 1) {
				if (Input.touchCount == 1) {
					if (Input.GetTouch (0).phase == TouchPhase.Moved) {
						touch = Input.GetTouch (0);
						if (touch.position.x < Screen.width / 3 * 2) {
							x += touch.deltaPosition.x * xSpeed * 0.02f;
							y -= touch.deltaPosition.y * ySpeed * 0.02f;
						}
					}
				}
				
				y = ClampAngle (y, 5, 20);
				// Keeps yaw within 30 degrees on either side of the pivot's yaw, measured with
				// DeltaAngle so the wrap at 360 is handled.
				x = pivotInsdie.eulerAngles.y + Mathf.Clamp (Mathf.DeltaAngle (pivotInsdie.eulerAngles.y, x), -30, 30);
				
				
				Quaternion rotation = Quaternion.Euler (y, x, 0);
				
				Vector3 position = rotation * new Vector3 (0.0f, 0.0f, 0.3f) + pivotInsdie.position;
				_tform.position = Vector3.Lerp (_tform.position, position, cameraSpeed * Time.deltaTime);
				_tform.rotation = rotation;

				vodilaBoris.SetActive(false);
			}

			if (curCam == 2) {
				_tform.position = pivotInside2.position;
				_tform.rotation = pivotInside2.rotation;
				vodilaBoris.SetActive(true);
			}

		}
		
		
		
		
		/// <summary>
		/// Shifts the angle by one turn only when it lies outside -360 to 360, then clamps it to
		/// min..max.
		/// </summary>
		static float ClampAngle(float angle, float min, float max) {
			if ( angle < -360F )
				angle += 360F;
			if ( angle > 360F )
				angle -= 360F;
			return Mathf.Clamp( angle, min, max);
		}



		/// <summary>
		/// Cycles 0, 1, 2, 0; entering mode 1 snaps the camera to the pivot so its Lerp starts
		/// there, while x and y keep their previous values.
		/// </summary>
		public void ButtonCam_Click () {
			if (curCam < 2) {
				curCam += 1;
			} else {
				curCam = 0;
			}
			if (curCam == 1) {
				_tform.position = pivotInsdie.position;
				_tform.rotation = pivotInsdie.rotation;
			}
		}



	}
