/*
 * Detects when the bus stands at a stop with its exit door facing it, fills a progress circle, and
 * then has the shared BusController show the open-door button. When that button's flag comes back,
 * it starts boarding. OnTriggerStay keeps inTrigger and curColl current on each physics step,
 * FixedUpdate reads them, and OnTriggerExit clears them along with the button and the circle.
 */
using UnityEngine;

public class BusAI : MonoBehaviour {
 
	private RCC_CarControllerV3 carContr;
	private bool flag, vnutri;
	private float timeStay;
	private GameObject curBusStop;

	public Transform vhod, vihod;

	private Animation anim;

	public GameObject pidoriVnutri;
	public GameObject spriteCircle;
	public UISprite spriteFillAmontCircle;
	public GameObject pedikiExitPrefab;

	private RaycastHit[] hits;
	private int checkBSHits;
	private bool toiStoronoi;

	private  Collider curColl;
	private  bool inTrigger;



	void Start () 
	{
		carContr = GetComponent<RCC_CarControllerV3>();
		anim = GetComponent<Animation>();
	}

	void FixedUpdate()
	{	
		if(carContr.canControl)
		{
			if(BusController.Instance.goOpenDoor)
			{
				// The flag is a one-shot request raised by the door button. Clearing it and
				// inTrigger here stops the boarding steps from repeating until OnTriggerStay runs
				// again.
				BusController.Instance.goOpenDoor = false;
				inTrigger = false;

				curBusStop.GetComponent<BusStopPasControl>().DisableTagCollider();
				curBusStop.transform.FindChild("busPcgr").gameObject.GetComponent<SpawnerUnderBusStop>().SetTargetToPassengers();

				anim.Play();

				if(BusController.Instance.firstGivenMoney == false)
				{

				}
			}

			if(inTrigger)
			{
				// The exit-side ray reaches 10 units. Any collider tagged checkBS on it means the
				// stop is on the door side.
				hits = Physics.RaycastAll(vihod.position, vihod.forward, 10);
				checkBSHits = 0;
				for(int i = 0; i < hits.Length; i++)
				{ 
					if(hits[i].collider.CompareTag("checkBS"))
					{
						checkBSHits++;
					}
				}
				if(checkBSHits > 0)
				{
					toiStoronoi = true;

				}
				else
				{
					toiStoronoi = false;
				}

				if(carContr.speed < 1 &&  BusController.Instance.butOpenDoor.activeSelf == false &&  toiStoronoi == true)
				{
					spriteCircle.SetActive(true);
					if(spriteFillAmontCircle.fillAmount < 1)
					{
						// At 0.34 per second, the circle fills in about three seconds. Once the
						// button is shown, the activeSelf check fails on the next step, so the
						// circle hides and resets.
						spriteFillAmontCircle.fillAmount += 0.34f *Time.deltaTime;	
					}
					else
					{
						spriteCircle.SetActive(false);
						spriteFillAmontCircle.fillAmount = 0;

						BusController.Instance.ShowButtonOpenDoor();
					}
					curBusStop = curColl.gameObject;
					
				}
				else
				{
					spriteCircle.SetActive(false);
					spriteFillAmontCircle.fillAmount = 0;
				}
			}
		}	
	}



	void OnTriggerStay(Collider col)
	{
		if(col.CompareTag("busStop"))
		{
			curColl = col;
			inTrigger = true;
		}
	}

	void OnTriggerExit(Collider col)
	{	
		if(col.CompareTag("busStop"))
		{
			inTrigger = false;
			curColl = null;
			BusController.Instance.HideButtonOpenDoor();
			spriteCircle.SetActive(false);
			spriteFillAmontCircle.fillAmount = 0;
		}
	}
}
