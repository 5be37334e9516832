	/*
	 * Hides this training object at startup once the TrainingComplete preference is 1, and sets
	 * that flag when Step1_Click dismisses it.
	 */
	using UnityEngine;

	public class ObuchenieContr : MonoBehaviour {

		void Awake () {
			int a = PlayerPrefs.GetInt("TrainingComplete");
			if (a == 1) {
				gameObject.SetActive(false);
			}
		}

		public void Step1_Click () {
			PlayerPrefs.SetInt("TrainingComplete", 1);
			gameObject.SetActive(false);
		}
	}
