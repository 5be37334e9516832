	using UnityEngine;

	/// <summary>
	/// Same blink as MigLabel but for a UITexture. shag is half the blink period in seconds.
	/// </summary>
	public class MigTexture : MonoBehaviour {

		UITexture txx;
		float timeMig;
		bool flag = true;
		public float shag = 0.3f;
		
		void Start () {
			txx = GetComponent<UITexture>();
			timeMig = shag;
		}
		
		void FixedUpdate () {
			if (timeMig > 0) {
				timeMig -= Time.deltaTime;
			} else {
				timeMig = shag;
				flag = !flag;
			}
			txx.enabled = flag;
		}
	}
