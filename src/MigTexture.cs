	/*
	 * Blinks the UITexture on the same GameObject, toggling its visibility each time a countdown
	 * of shag seconds runs out.
	 */
	using UnityEngine;

	public class MigTexture : MonoBehaviour {

		UITexture texture;
		float timeMig;
		bool flag = true;
		public float shag = 0.3f;
		
		void Start () {
			texture = GetComponent<UITexture>();
			timeMig = shag;
		}
		
		void FixedUpdate () {
			if (timeMig > 0) {
				timeMig -= Time.deltaTime;
			} else {
				timeMig = shag;
				flag = !flag;
			}
			texture.enabled = flag;
		}
	}
