/*
 * Walks a passenger from a stop into a tram and then removes it. GetTargetFromTram picks a random
 * entrance from the TramAI on curTram. Once goToDoor is set, Walk heads to that entrance, then to
 * its secondP child, then to secondP2. On reaching secondP2, it adds one to StationControl's count
 * and destroys the passenger. A touch from nothing shown here triggers Umiraem; only bot_health
 * reaching 0 does.
 */
using UnityEngine;

public class BusPassengerAI : MonoBehaviour {

	private Animator _anim;
	private Transform _tform;
	public Transform curTram;

	public Transform cur_target;



	bool myDeath = false;
	float time_hit = 0;
	Vector3 startPosition;
	Quaternion startRotation;
	float timeDeath;



	public bool goToDoor = false;

	bool goWalk = false;
	 
	public float speedWalk = 1;
	bool IdleWalk = true;
	int bot_health = 3;

	bool flagg = true;
	private CharacterController cahrContr;


	private int typeWalking = 0;

	private bool toSecondP = false;
	private bool toSecondP2 = false;


	private int vhodIndex = 0;

	private Transform cur_trans;
	private Vector3 yawAngles;
	// Use this for initialization
	void Start () 
	{

		
		_anim = GetComponent<Animator>();
		_anim.SetInteger("typeIdle", 0);

		// Integer ranges exclude the maximum, so the idle and walk types are each 1 to 3. The
		// float animator speed falls between 0.7 and 1.5.
		int typeIdle = Random.Range(1, 4);
		_anim.SetInteger("typeIdle", typeIdle);
		_anim.speed = Random.Range(0.7f, 1.5f);



		_anim.SetInteger("typeWalk", 0);
		typeWalking = Random.Range(1, 4);

		_tform = transform;



		cahrContr = GetComponent<CharacterController>();

		startPosition = transform.position;
		startRotation = transform.rotation;

		// Scales the inspector speed, so the default of 1 walks at 1.5.
		speedWalk *= 1.5f;

		cur_trans = _tform;

	}
	void FixedUpdate()
	{
		time_hit -= Time.deltaTime;
		if(time_hit <= 0)
		{
			time_hit = 0;
			_anim.SetBool("GetHit", false);
		}
		
		if(myDeath == false)
		{
			timeDeath = 0;

			if(goToDoor == true)
			{
				Walk();
			}
			// Applied on every living step, after any walking, to hold the controller on the
			// ground.
			cahrContr.Move(Vector3.down * 9.8f);
		}
		
		
		
		
		if(bot_health <= 0 && myDeath == false)
		{
			Umiraem();
		}
	}
	

	void Idle()
	{
		_anim.SetBool("ArmUp", false);
		_anim.SetInteger("typeIdle", 0);
	}

	void Walk()
	{
		_anim.SetBool("ArmUp", false);
		_anim.SetInteger("typeIdle", 0);
		_anim.SetInteger("typeWalk", typeWalking);

		cur_trans.LookAt(cur_target.position);
		
		yawAngles.x = 0;
		yawAngles.y = cur_trans.eulerAngles.y;
		yawAngles.z = 0;
		
		
		_tform.eulerAngles = yawAngles;
		
		
		Vector3 forward = _tform.TransformDirection(Vector3.forward);
		
		cahrContr.SimpleMove(forward * speedWalk);




		// Being within 1 unit counts as arrival, and each arrival moves one stage on. The chosen
		// entrance must have children named secondP and secondP2, or FindChild finds no target.
		if((_tform.position - cur_target.position).sqrMagnitude <= 1f)
		{
			if(toSecondP == false)
			{
				toSecondP = true;

				cur_target = curTram.GetComponent<TramAI>().vhodi[vhodIndex].FindChild("secondP");
			}
			else
			{
				if(toSecondP2 == false)
				{
					toSecondP2 = true;

					cur_target = curTram.GetComponent<TramAI>().vhodi[vhodIndex].FindChild("secondP2");
				}
				else
				{
					StationControl.Instance.PlusSumTranspoted();
					// Destroying the object ends its updates, so each passenger adds to the count
					// once.
					Destroy(this.gameObject);
				}
				
			}
		}

		
	}


	/// <summary>
	/// Must run before goToDoor is set. The maximum is excluded, so vhodIndex is a valid index into
	/// vhodi.
	/// </summary>
	public void GetTargetFromTram()
	{
		Transform[] trVhodi = curTram.GetComponent<TramAI>().vhodi;
		vhodIndex = UnityEngine.Random.Range(0, trVhodi.Length);
		cur_target = trVhodi[vhodIndex];

	}

	void Umiraem()
	{
		myDeath = true;
		
		cahrContr.enabled = false;
		
		SoundPlayer.PlaySound("hit");
		
		_anim.applyRootMotion = true;
		
		_anim.SetInteger("typeWalk", 0);
		_anim.SetInteger("typeIdle", 0);
		_anim.SetBool("Death", true);
	}
}
