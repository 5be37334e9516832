	/*
	 * Detects traffic offences through trigger colliders, shows a fading fine banner and deducts
	 * the fine from the saved money when the fade ends. In marked zones it can also crash the tram
	 * when it is too fast. Speed-limit triggers set the current limit from their object name, and
	 * Zvonok_Click opens a short window in which vehicle collisions go unpunished. All timers run
	 * in FixedUpdate.
	 */
	using UnityEngine;

	public class PenaltyController : MonoBehaviour {

		public TramMove tramMove;

		bool inCrashTrigger;

		public GameObject sprShtrafi;
		public UISprite uisprShtrafi;
		public UILabel labTypeShtraf;
		public UILabel labShtrafValue;

		string shtr1;
		string shtr2;
		string shtr3;

		bool showShtrafflag;	// Показывать штраф или нет
		float timerShow2;	// Таймер, который показывает окна со штрафами
		Color curColorPlus2;

		int minusShtraf;	// Размер текущего штрафа

		SystemLanguage lang;

		public int penalty1;	// Штраф за проезд на красный
		public int penalty2;	// Штраф при столкновении
		public int penalty3;

		bool goUp2 = true;

		public float maxAllowedSpeed = 110f;

		void Start () {
			lang = Application.systemLanguage;
			if (lang == SystemLanguage.Russian) {
				shtr1 = "ПРОЕЗД НА КРАСНЫЙ СВЕТ:";
				shtr2 = "СТОЛКНОВЕНИЕ С АВТО:";
				shtr3 = "СЪЕЗД С РЕЛЬСОВ";
			} else {
				shtr1 = "Red-light running:";
				shtr2 = "Collision with vehicle:";
				shtr3 = "Derailment:";
			}
			goUp2 = true;
			curColorPlus2 = uisprShtrafi.color;
		}

		public float timerCrash = 2f;

		void FixedUpdate () {
			// The banner timer and alpha rise at 0.35 per second to 1, about 2.9 s, then fall at
			// 0.2 per second to 0, 5 s; only then is minusShtraf charged, with money floored at 0,
			// so 150 with a fine of 200 leaves 0.
			if (showShtrafflag) {
				sprShtrafi.SetActive(true);
				if (timerShow2 < 1f && goUp2) {
					timerShow2 += 0.35f * Time.deltaTime;
					curColorPlus2.a += 0.35f * Time.deltaTime;
				} else {
					goUp2 = false; 
				}

				if (goUp2 == false) {
					if (timerShow2 > 0f) {
						timerShow2 -= 0.2f * Time.deltaTime;
						curColorPlus2.a -= 0.2f * Time.deltaTime;
					} else {
						showShtrafflag = false;
						int moneyThatOcted = SPlayerPrefs.GetInt("SMoney");
						if (moneyThatOcted - minusShtraf > 0) {
							moneyThatOcted  -= minusShtraf;
							SPlayerPrefs.SetInt("SMoney", moneyThatOcted);
							MoneyLabelControl.Instance.UpdateFromPrefs();
						} else {
							SPlayerPrefs.SetInt("SMoney", 0);
							MoneyLabelControl.Instance.UpdateFromPrefs();
						}
						goUp2 = true;
					}
				}
				uisprShtrafi.color = curColorPlus2;
			} else {
				sprShtrafi.SetActive(false);
			}

			// The crash countdown only runs while speed exceeds maxAllowedSpeed by more than 5;
			// reaching zero crashes once and, 3 seconds later, charges a fixed 200 and ends the
			// game through OnLost.
			if (inCrashTrigger && tramMove.KMH > maxAllowedSpeed + 5f) {
				if (timerCrash <= 0) {
					inCrashTrigger = false;
					tramMove.CrashBleya();
					Invoke("ShowCrashWindow", 3f);
				} else {
					timerCrash -= Time.deltaTime;
				}
			}

			if (gudokDefenseActive) {
				if (timerDoGudok > 0f) {
					timerDoGudok -= Time.deltaTime;
				} else {
					gudokDefenseActive = false;
				}
			}
		}

		void ShowCrashWindow () {
			int moneyThatOcted = SPlayerPrefs.GetInt("SMoney");
			if (moneyThatOcted - 200 > 0) {
				moneyThatOcted  -= 200;
				SPlayerPrefs.SetInt("SMoney", moneyThatOcted);
				MoneyLabelControl.Instance.UpdateFromPrefs();
			} else {
				SPlayerPrefs.SetInt("SMoney", 0);
				MoneyLabelControl.Instance.UpdateFromPrefs();
			}
			NGameMenu.Instance.OnLost();
		}



		/// <summary>
		/// A fine raised while a banner is showing replaces the text and minusShtraf, so only the
		/// latest fine is charged when the fade ends; unknown types do nothing.
		/// </summary>
		public void showShtraf (int type) {
			switch (type) {
			case 0: ShowShtraf1(); break;
			case 1: ShowShtraf2(); break;
			case 2: ShowShtraf3(); break;
			}
		}
		void ShowShtraf1 () {
			labTypeShtraf.text = shtr1;
			labShtrafValue.text = "-" + penalty1.ToString() + "$";
			minusShtraf = penalty1;
			showShtrafflag = true;
		}
		void ShowShtraf2 () {
			labTypeShtraf.text = shtr2;
			labShtrafValue.text = "-" + penalty2.ToString() + "$";
			minusShtraf = penalty2;
			showShtrafflag = true;
		}

		void ShowShtraf3 () {
			labTypeShtraf.text = shtr3;
			labShtrafValue.text = "-" + penalty3.ToString() + "$";
			minusShtraf = penalty3;
			showShtrafflag = true;
		}

		void OnTriggerEnter (Collider col) {
			if (col.CompareTag("RedBrake")) {	// проехали на красный
				showShtraf(0);
				Debug.Log("Проехали на красный епта!");
			}

			if (col.CompareTag("AI") && !gudokDefenseActive) {
				showShtraf(1);
				Debug.Log("Авария с тачкой!");
			}

			// The trigger object's name sets the limit; any other name resets it to 110.
			if (col.CompareTag("TagPenalty")) {
				switch (col.gameObject.name) {
				case "speed20": maxAllowedSpeed = 20f; break;
				case "speed40": maxAllowedSpeed = 40f; break;
				case "speed60": maxAllowedSpeed = 60f; break;
				case "speed70": maxAllowedSpeed = 70f; break;
				case "speed90": maxAllowedSpeed = 90f; break;
				default: maxAllowedSpeed = 110f; break;
				}
			}

			if (col.CompareTag("CrashZone")) {
				// Each entry arms the crash with a 50% chance and a random countdown of 0.3 to 1
				// s; leaving the zone disarms it.
				timerCrash = Random.Range(0.3f, 1f);
				int shans = Random.Range(0,2);
				if (shans == 0) {
					inCrashTrigger = true;
				}
			}
		}

		void OnTriggerExit (Collider col) {
			if (col.CompareTag("CrashZone")) {
				inCrashTrigger = false;
			}
		}

		bool gudokDefenseActive;
		float timerDoGudok;
		
		/// <summary>
		/// Suppresses collision fines for 3 seconds, counted down in FixedUpdate; red-light fines
		/// still apply.
		/// </summary>
		public void Zvonok_Click () {
			timerDoGudok = 3f;
			gudokDefenseActive = true;
		}





	}
