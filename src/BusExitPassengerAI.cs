/*
 * Walks a passenger off the bus along a chain of waypoints once goToDoor is set, then idles at the
 * last point. A touch from the bus switches it to a death animation. FixedUpdate moves it while
 * alive, Walk steers it, and Umiraem stops its movement.
 */
using UnityEngine;

public class BusExitPassengerAI : MonoBehaviour {

	private Animator _anim;
	private Transform _tform;

	public Transform[] wayPoints;

	bool myDeath = false;
	float time_hit = 0;
	Vector3 startPosition;
	Quaternion startRotation;
	float timeDeath;



	public bool goToDoor;
	 
	public float speedWalk = 1;
	bool IdleWalk = true;
	int bot_health = 3;

	bool flagg = true;
	private CharacterController cahrContr;


	private int typeWalking = 0;
	private int typeIdle = 0;

	private Transform cur_trans;
	private Vector3 yawAngles;


	private int curWP = 0;
	private bool goWalk = true;
	// Use this for initialization
	void Start () {
		
		_anim = GetComponent<Animator>();
		_anim.SetInteger("typeIdle", 0);

		// Integer Random.Range excludes the maximum, so the idle type is 1 to 3 and the walk type
		// is 2 to 4.
		typeIdle = UnityEngine.Random.Range(1, 4);



		typeWalking = UnityEngine.Random.Range(2, 5);

		_tform = transform;



		cahrContr = GetComponent<CharacterController>();

		startPosition = transform.position;
		startRotation = transform.rotation;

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
				// Pushes the controller down 3 units each step to keep it grounded.
				cahrContr.Move(Vector3.down * 3f);

				if(goWalk == true)
				{
					Walk();

					// Being within 1 unit, a squared distance of 1, counts as arrival. wayPoints
					// needs at least five entries, because index 4 is the last point walked to.
					if((_tform.position - wayPoints[curWP].position).sqrMagnitude <= 1f)
					{
						if(curWP >= 4)
						{
							goWalk = false;
						}
						else
						{
							curWP++;
						}
					}
				}
				else
				{
					if((_tform.position - wayPoints[curWP].position).sqrMagnitude <= 1f)
					{
						Idle();
					}
				}
			}
		}
		
		
		
		
		if(bot_health <= 0 && myDeath == false)
		{
			Umiraem();
		}
	}
	

	void Idle()
	{
		_anim.SetInteger("typeIdle", typeIdle);
	}

	void Walk()
	{
		_anim.SetInteger("typeIdle", 0);
		_anim.SetInteger("typeWalk", typeWalking);
		
		
		
		
		
		
		
		
		
		cur_trans.LookAt(wayPoints[curWP].position);
		
		yawAngles.x = 0;
		yawAngles.y = cur_trans.eulerAngles.y;
		yawAngles.z = 0;
		
		
		// Only the yaw from LookAt is kept, so the passenger stays upright when a waypoint is
		// higher or lower.
		_tform.eulerAngles = yawAngles;
		
		
		Vector3 forward = _tform.TransformDirection(Vector3.forward);
		
		cahrContr.SimpleMove(forward * speedWalk);
		
		
	}





	void OnTriggerEnter(Collider col)
	{
	
		if(myDeath == false)
		{
			if(col.CompareTag("Bus"))
			{
				Umiraem();
			}
		}
	}
	
	void Umiraem()
	{
		myDeath = true;
		
		// Disabling the controller stops scripted movement, and root motion lets the death
		// animation move the body.
		cahrContr.enabled = false;
		
		SoundPlayer.PlaySound("hit");
		
		_anim.applyRootMotion = true;
		
		_anim.SetInteger("typeWalk", 0);
		_anim.SetInteger("typeIdle", 0);
		_anim.SetBool("Death", true);
	}
	



}
