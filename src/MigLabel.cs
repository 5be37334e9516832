	/*
	 * Blinks the UILabel on the same GameObject, toggling its visibility each time a countdown of
	 * shag seconds runs out.
	 */
	using UnityEngine;

	public class MigLabel : MonoBehaviour {

		UILabel label;
		float timeMig;
		bool flag = true;
		public float shag = 0.3f;

		void Start () {
			label = GetComponent<UILabel>();
			timeMig = shag;
		}

		void FixedUpdate () {
			if (timeMig > 0) {
				timeMig -= Time.deltaTime;
			} else {
				timeMig = shag;
				flag = !flag;
			}
			label.enabled = flag;
		}
	}
