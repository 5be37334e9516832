	/*
	 * Tracks the player on a UI minimap each physics step, converting world coordinates to
	 * map-local ones with linear formulas chosen by typeLocation, and places a target marker the
	 * same way on request. Opening the big map for an event also pulses one marker group (AZSs or
	 * STOs) for nine grow-and-shrink cycles, then restores unit scale.
	 */
	using UnityEngine;

	public class MapController : MonoBehaviour {

		public GameObject sprBigMap;
		bool active;

		public Transform arrowTform;
		public Transform playerTform;
		public Transform targetTform;
		public Transform busStopTform;

		float curXX;
		float curYY;
		float curXtar;
		float curYtar;

		/// <summary>
		/// A value of 1 feeds world z to map X and world x to map Y with a 90-degree arrow offset;
		/// other values swap the axes and use 180 degrees; values outside 0 to 2 make both formulas
		/// return 0.
		/// </summary>
		public int typeLocation;

		public Transform[] AZSs;
		public Transform[] STOs;

		bool checkMig1;
		bool checkMig2;

		int numMig1;
		int numMig2;

		float migScale1;
		float migScale2;
		Vector3 curVec1;
		Vector3 curVec2;

		bool napr1=true;
		bool napr2=true;

		void Start () {
			curVec1 = new Vector3(0,0,0);
			curVec2 = new Vector3(0,0,0);
		}

		void FixedUpdate () {

			if (typeLocation == 1) {
				arrowTform.eulerAngles = new Vector3(0, 0, -playerTform.eulerAngles.y + 90);
				curXX = calcCurX(playerTform.position.z);
				curYY = calcCurY(playerTform.position.x);
			} else {
				arrowTform.eulerAngles = new Vector3(0, 0, -playerTform.eulerAngles.y + 180);
				curXX = calcCurX(playerTform.position.x);
				curYY = calcCurY(playerTform.position.z);
			}

				
			arrowTform.localPosition = new Vector3(curXX, curYY, 0);


			// Scale rises by 3 per second until it reaches 3, then falls until it reaches 1, and
			// each completed fall counts one cycle; migScale1 is never reset, so the first pulse
			// starts from 0.
			if (checkMig1) {
				if (numMig1 >= 9) {
					checkMig1 = false;
					for (int i=0; i<AZSs.Length; i++) {
						AZSs[i].localScale = new Vector3(1,1,1);
					}
				} else {
					if (napr1) {
						if (migScale1 < 3f) {
							migScale1 += Time.deltaTime * 3f;
						} else {
							napr1 = false;
						}
					} else {
						if (migScale1 > 1f) {
							migScale1 -= Time.deltaTime * 3f;
						} else {
							napr1 = true;
							numMig1 += 1;
						}
					}
					curVec1.x = migScale1;
					curVec1.y = migScale1;
					curVec1.z = migScale1;
					for (int i=0; i<AZSs.Length; i++) {
						AZSs[i].localScale = curVec1;
					}
				}
			}

			if (checkMig2) {
				if (numMig2 >= 9) {
					checkMig2 = false;
					for (int i=0; i<STOs.Length; i++) {
						STOs[i].localScale = new Vector3(1,1,1);
					}
				} else {
					if (napr2) {
						if (migScale2 < 3f) {
							migScale2 += Time.deltaTime * 3f;
						} else {
							napr2 = false;
						}
					} else {
						if (migScale2 > 1f) {
							migScale2 -= Time.deltaTime * 3f;
						} else {
							napr2 = true;
							numMig2 += 1;
						}
					}
					curVec2.x = migScale2;
					curVec2.y = migScale2;
					curVec2.z = migScale2;
					for (int i=0; i<STOs.Length; i++) {
						STOs[i].localScale = curVec2;
					}
				}
			}
		}

		/// <summary>
		/// Normalises the offset from a reference point by a span, then scales and shifts; for
		/// typeLocation 0, an input of 16 gives 210 and an input of -1948 gives 630.
		/// </summary>
		float calcCurX (float inputX) {
			float xn;
			float xk=0f;

			if (typeLocation == 1) {
				xn = (9f - inputX) / 710f;
				xk = 1.7f + xn * 348f;
			}
			if (typeLocation == 0) {
				xn = (16f - inputX) / 1964f;
				xk = 210f + xn * 420f;
			}
			if (typeLocation == 2) {
				xn = (-1195f - inputX) / 895f;
				xk =  175f + xn * 385f;
			}
			return xk;
		}

		/// <summary>
		/// For typeLocation 1 the input is added, so larger world values raise the marker; in the
		/// other locations they lower it.
		/// </summary>
		float calcCurY (float inputY) {
			float yn;
			float yk=0f;

			if (typeLocation == 1) {
				yn = (6f + inputY) / 481f;
				yk = 1.2f + yn * 234f;
			}
			if (typeLocation == 0) {
				yn = (-340f - inputY) / 1065f;
				yk = -100f + yn * 225f;
			}
			if (typeLocation == 2) {
				yn = (-1150f - inputY) / 610f;
				yk =  -128f + yn * 253f;
			}
			return yk;
		}

		public void OnButMap_Press () {
			if (active == true) {
				active = false;
			} else {
				active = true;
			}
			sprBigMap.SetActive(active);
		}

		/// <summary>
		/// Always opens the map rather than toggling it; type 0 pulses AZSs and any other value
		/// pulses STOs.
		/// </summary>
		public void ActiveBigMapWhenGasOff (int type) {
			active = true;
			sprBigMap.SetActive(active);
			if (type == 0) {
				checkMig1 = true;
				numMig1 = 0;
			} else {
				checkMig2 = true;
				numMig2 = 0;
			}

		}

		/// <summary>
		/// Computed once per call, so call it again after busStopTform moves.
		/// </summary>
		public void ChangeTargetPoint () {
			targetTform.gameObject.SetActive(true);
			if (typeLocation == 1) {
				curXtar = calcCurX(busStopTform.position.z);
				curYtar = calcCurY(busStopTform.position.x);
			} else {
				curXtar = calcCurX(busStopTform.position.x);
				curYtar = calcCurY(busStopTform.position.z);
			}
			targetTform.localPosition = new Vector3(curXtar, curYtar, 0);
		}
	}
