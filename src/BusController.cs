/*
 * Runs a route session: it picks one of two routes, sets the label text by system language, prices
 * tickets for the chosen bus, and turns the guidance arrow along the nav path. It also pays
 * tickets, salary, fines and ad rewards into the saved money. BusAI reads goOpenDoor and
 * butOpenDoor through the static Instance, which Start assigns, and calls ShowButtonOpenDoor and
 * HideButtonOpenDoor. Route progress is CheckNextBusStop followed by ActiveCurBusStop.
 * firstGivenMoney stays true until the first CheckNextBusStop, which holds back ticket and salary
 * payouts.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class BusController : MonoBehaviour
{

	public static BusController Instance;

	public AdMobBannerInterstitial admobInterst;

	private int showInters = 0;

	private SystemLanguage lang;
	public UILabel labMarsrut, labPerevez, labZarab;

	public UILabel labPerevezValue, labZarabValue;

	public int sumTransported = 0;
	public GameObject butOpenDoor;
	public bool goOpenDoor;

	private int marsrut = 1;
	private Transform[] curMarsrut;
	public Transform[] marsrut1;
	public Transform[] marsrut2;
	public GameObject mapMarshr1, mapMarshr2;

	public int curBusStop;

	public MapController mapContr;
	public Transform mapTargetPoint, arrow;

	public GameObject redArrows;
	/// <summary>
	/// True until the first door opening, so the red hint arrows appear only for the first
	/// boarding.
	/// </summary>
	private bool firstPosadka = true;

	public int[] ticketPrices;
	/// <summary>
	/// Money added per passenger once the first stop is passed. Start replaces this default with
	/// the chosen bus's price.
	/// </summary>
	private int plusCash = 20;

	public GameObject sprShtrafi;
	public UISprite uisprShtrafi;

	public UILabel labTypeShtraf, labShtrafValue;
	private string shtr1, shtr2, shtr3;
	private bool showShtrafflag;
	private float timerShow2;
	private Color curColorPlus2;
	private bool goUp2 = true;

	/// <summary>
	/// Set by the ShowShtraf methods and deducted only when the fine popup has finished fading out.
	/// </summary>
	private int minusShtraf;

	public GameObject sprGasolinePlus, sprGiveFullBak;
	public GameObject butGasolinePlus;

	public UILabel labText1, labText2, labWatch;
	/// <summary>
	/// Selects the ad reward: 0 from the gasoline button, 1 from the repair button, 2 from the
	/// salary popup. It is -1 until one of them is pressed.
	/// </summary>
	private int typeBonus = -1;
	public bool clickingToWatch;

	private string zoneID = "rewardedVideo";

	public GameObject sprRemontPlus, sprFullRemont;
	public GameObject butRemontPlus;

	public UILabel labText11, labText12, labWatch1;

	public bool clickingToWatch1;

	public GameObject sprPlusZP;
	public UILabel labNachislenie, labZpValue, labPlusPremia, labSmotret;

	private bool clickingToWatch2;
	private bool isUpBak;

	private ShowOptions options;

	private bool hasInterstitialCB;
	public bool saveRaschodniki;

	private AudioSource openDoorSource;
	public AudioClip openDoorClip;
	private bool soundEnable;


	public Vector3 targetForNavigation;

	public CarPath carPathControl;
	private Vector3 targetPosition;
	private NavMeshHit navHit;
	private Vector3 newArrowTarget;
	private int lng;

	private int numBus;

	private int zarplata;

	//Route check 02.09.17*************************************
	[HideInInspector]
	public bool firstGivenMoney = true;

	public bool itsBigCity, itsVillage;
	//End Route check 02.09.17***********************************


	void Awake()
	{
		// The stored value flips on every Awake, so routes alternate between loads. A stored 0
		// becomes 1 and gives marsrut 2. A stored 1, or any other value, becomes 0 and gives
		// marsrut 1.
		int storedRoute = PlayerPrefs.GetInt("numberRoute");
		if(storedRoute == 0)
		{
			storedRoute = 1;
		}
		else
		{
			storedRoute = 0;
		}
		PlayerPrefs.SetInt("numberRoute", storedRoute);

		marsrut = storedRoute + 1;

		if(marsrut == 1)
		{
			curMarsrut = marsrut1;
			mapMarshr1.SetActive(true);
			mapMarshr2.SetActive(false);
		}
		if(marsrut == 2)
		{
			curMarsrut = marsrut2;
			mapMarshr1.SetActive(false);
			mapMarshr2.SetActive(true);
		}
	}

	// Use this for initialization
	void Start ()
	{
		// Assigned in Start, not Awake, so scripts that read Instance need this Start to have run
		// first.
		Instance = this;

		lang = Application.systemLanguage;
		if(lang == SystemLanguage.Russian)
		{
			labMarsrut.text = "Маршрут №" + marsrut;
			labPerevez.text = "Перевезено: ";
			labZarab.text = "Заработано: ";
			labNachislenie.text = "НАЧИСЛЕНИЕ ЗАРПЛАТЫ В РАЗМЕРЕ:";
			labPlusPremia.text = "ПРЕМИЯ + 50% ЗА ПРОСМОТР ВИДЕО:";
			labSmotret.text = "СМОТРЕТЬ";


			shtr1 = "НАЕЗД НА ПЕШЕХОДА:";
			shtr2 = "СТОЛКНОВЕНИЕ С АВТО:";
			shtr3 = "НАЕЗД НА ПРЕПЯТСТВИЕ:";

			labText1.text = "Низкий уровень топлива, Необходимо заправиться. Быстрая заправка за просмотр видео.";
			labText2.text = "Максимальный уровень топлива.";
			labWatch.text = "СМОТРЕТЬ";
			labWatch1.text = "СМОТРЕТЬ";

			labText11.text = "Критическое состояние автомобиля, необходим ремонт на СТО. Быстрый ремонт за просмотр видео.";
			labText12.text = "Ремонт выполнен на 100%";
		}
		else
		{
			labMarsrut.text = "Route #" + marsrut;
			labPerevez.text = "Transported: ";
			labZarab.text = "Earned: ";
			labNachislenie.text = "ACCOUNTING SALARY IN SIZE:";
			labPlusPremia.text = "BONUS + 50% FOR WATCHING VIDEO:";
			labSmotret.text = "WATCH";

			shtr1 = "Collision with pedestrian:";
			shtr2 = "Collision with vehicle:";
			shtr3 = "Collision with obstruction:";

			labText1.text = "Low fuel level, is necessary to refuel. Rapid charging for watching video ads.";
			labText2.text = "Maximum fuel level.";
			labWatch.text = "WATCH";
			labWatch1.text = "WATCH";

			labText11.text = "The critical state of the vehicle, need of repair in the service station. Fast repair for watching video ads";
			labText12.text = "Repairs carried out on 100%";
		}

		sumTransported = 0;

		// Index into GameInfo's price and salary arrays, so it must be within both.
		numBus = PlayerPrefs.GetInt("ChoosenBus");

		ticketPrices = GameInfo.Instance.pricesPosadka;

		//Route check 02.09.17*************************************
		plusCash = ticketPrices[numBus];
		// Integer arithmetic: a base price of 30 gives 30 + 15 = 45 for a big city and 30 +
		// (int)19.5 = 49 for a village. If both flags are set, the village branch runs last and
		// its value wins.
		if(itsBigCity == true)
		{
			plusCash = ticketPrices[numBus] + ticketPrices[numBus] / 2;
		}
		if(itsVillage == true)
		{
			plusCash = ticketPrices[numBus] + (int)(ticketPrices[numBus] * 0.65f);
		}

		Debug.Log("Real ticket price = " + plusCash.ToString());
		//End Route check 02.09.17**********************************


		zarplata = GameInfo.Instance.zarplats[numBus];

		goUp2 = true;
		curColorPlus2 = uisprShtrafi.color;
		ShowMessage1();

		soundEnable = UserSettings.SoundEnabled;
		if(soundEnable == true)
		{
			// The door sound source exists only when sound was enabled at Start. OpenBusDoor_Click
			// checks the same soundEnable flag before using it.
			this.openDoorSource = RCC_CreateAudioSource.NewAudioSource(this.gameObject, "OpenDoor Sound AudioSource", 5f, 10f, 1f, this.openDoorClip, false, false, false);
			this.openDoorSource.spatialBlend = 0;
		}



		targetPosition = new Vector3(0,0,0);
		newArrowTarget = new Vector3(0,0,0);

		// Handlers subscribed here are removed in OnDisable. The first rewarded video is requested
		// up front.
		GoogleMobileAd.OnRewardedVideoLoaded += HandleOnRewardedVideoLoaded;
		GoogleMobileAd.OnRewardedVideoAdClosed += HandleOnRewardedVideoAdClosed;
		GoogleMobileAd.LoadRewardedVideo ();

		// Sets up the stop at the current curBusStop index as the first target.
		ActiveCurBusStop();
	}

	void OnDisable()
	{
		GoogleMobileAd.OnRewardedVideoLoaded -= HandleOnRewardedVideoLoaded;
		GoogleMobileAd.OnRewardedVideoAdClosed -= HandleOnRewardedVideoAdClosed;
	}

	void  FixedUpdate()
	{
		labPerevezValue.text = sumTransported.ToString();


		// The arrow turns toward index 1, the path's second point, so at least two points are
		// needed. The factor 8 * deltaTime eases the turn instead of snapping it.
		lng = carPathControl.linePositions.Length;
		if(lng > 1)
		{  
			newArrowTarget = carPathControl.linePositions[lng - 1];

			arrow.rotation = Quaternion.Lerp(arrow.rotation, Quaternion.LookRotation(carPathControl.linePositions[1] - arrow.position), 8 * Time.deltaTime);
		}



		//**************************************************
		if(showShtrafflag == true)
		{
			sprShtrafi.SetActive(true);
			// The popup fades in at 0.2 per second until timerShow2 reaches 1, about 5 seconds. It
			// then fades out at 0.1 per second, about 10 seconds. The fine is charged only when
			// the timer hits 0, and alpha moves by the same amounts as the timer.
			if(timerShow2 < 1 && goUp2 == true)
			{
				timerShow2 += 0.2f * Time.deltaTime;
				curColorPlus2.a += 0.2f * Time.deltaTime;
			}
			else
			{
				goUp2 = false;
			}
			if(goUp2 == false)
			{
				if(timerShow2 > 0)
				{
					timerShow2 -= 0.1f * Time.deltaTime;
					curColorPlus2.a -= 0.1f * Time.deltaTime;
				
				}
				else
				{
					
					
					showShtrafflag = false;
					

					int playMoney = SPlayerPrefs.GetInt("SMoney");
					// The saved balance is floored at 0 here. With 120 saved and a 150 fine, 120 -
					// 150 is not above 0, so the balance becomes 0. An exact match also lands on
					// 0.
					if(playMoney - minusShtraf > 0)
					{

						playMoney = playMoney - minusShtraf;
						SPlayerPrefs.SetInt("SMoney", playMoney);
						MoneyLabelControl.Instance.UpdateFromPrefs();
					}
					else
					{
						SPlayerPrefs.SetInt("SMoney", 0);
						MoneyLabelControl.Instance.UpdateFromPrefs();
					}



					// Re-armed for the next fine. A fine raised while one is fading overwrites
					// minusShtraf and the label.
					goUp2 = true;
				
				}
			}
			uisprShtrafi.color = curColorPlus2;
		}
		else
		{
			sprShtrafi.SetActive(false);
		}
		//**********************************************************
		if(clickingToWatch2 == true)
		{
			// Cleared first so the bonus is paid once per reward. The bonus is half the bus's
			// salary with integer division, so 75 pays 37.
			clickingToWatch2 = false;
			int halfZarplata = GameInfo.Instance.zarplats[numBus] / 2;
			int currMoney = SPlayerPrefs.GetInt("SMoney");
			currMoney += halfZarplata;
			SPlayerPrefs.SetInt("SMoney", currMoney);
			MoneyLabelControl.Instance.UpdateFromPrefs();
		}
		//*****************************************


	}



	public void ShowMessage1()
	{

			
	}



	public void ShowButtonOpenDoor()
	{
		butOpenDoor.SetActive(true);

		if(firstPosadka)
		{
			redArrows.SetActive(true);
		}
		else
		{
			redArrows.SetActive(false);
		}
	}

	public void HideButtonOpenDoor()
	{
		butOpenDoor.SetActive(false);
	}

	public void OpenBusDoor_Click()
	{
		this.goOpenDoor = true;
		this.HideButtonOpenDoor();

		this.firstPosadka = false;

		// The counter goes 1, then 2, then resets on the third press and shows an interstitial, so
		// every third door opening shows one.
		if(showInters < 2)
		{
			showInters++;
		}
		else
		{
			showInters = 0; 
			admobInterst.ShowBanner();
		}

		if(this.soundEnable == true)
		{
			// A random pitch between 1 and 1.2 varies the sound. A sound already playing is not
			// restarted.
			this.openDoorSource.pitch = UnityEngine.Random.Range(1, 1.2f);
			if(this.openDoorSource.isPlaying == false)
			{
				this.openDoorSource.Play();
			}
		}
	}



	public void PlusSumTranspoted()
	{
		sumTransported++;

		//Route check 02.09.17*************************************
		if(firstGivenMoney == false)
		{
			int currMoney = SPlayerPrefs.GetInt("SMoney");
			currMoney += plusCash;
			SPlayerPrefs.SetInt("SMoney", currMoney);
			MoneyLabelControl.Instance.UpdateFromPrefs();
		}
		//End Route check 02.09.17********************************
	}

	public void CheckNextBusStop()
	{
		// Wraps to 0 after the last stop, so the route loops.
		if(curBusStop < curMarsrut.Length - 1)
		{
			curBusStop++;
		}
		else
		{
			curBusStop = 0;
		}

		//Route check 02.09.17*************************************
		firstGivenMoney = false;
		//End Route check 02.09.17********************************
	}

	public void ActiveCurBusStop()
	{
		// Expects curBusStop to be already advanced. It activates that stop's passengers, points
		// the map at the stop and sets the path target.
		curMarsrut[curBusStop].gameObject.GetComponent<BusStopPasControl>().ActivePassengers();

		mapContr.busStopTform = curMarsrut[curBusStop];

		// Snaps the stop to the nearest NavMesh point within 20 units. If none is found,
		// carPathControl keeps its previous target.
		if(NavMesh.SamplePosition(curMarsrut[curBusStop].position, out navHit, 20.0f, NavMesh.AllAreas))
		{
			targetPosition = navHit.position;
		
			carPathControl.target = targetPosition;
		}


		mapContr.ChangeTargetPoint();




		//Route check 02.09.17*************************************
		if(firstGivenMoney == false)
		{
			int currCheck = PlayerPrefs.GetInt("CheckZP");
			// CheckZP is saved in PlayerPrefs and counts up to needZayavokForZP, then pays on the
			// following call. With a need of 3, it goes 1, 2, 3, then pays the salary and resets
			// to 0 on the fourth stop.
			if(currCheck < GameInfo.Instance.needZayavokForZP)
			{
				currCheck++;
				PlayerPrefs.SetInt("CheckZP", currCheck);
			}
			else
			{
				currCheck = 0;
				PlayerPrefs.SetInt("CheckZP", currCheck);
				labZpValue.text = zarplata.ToString() + " $";
				sprPlusZP.SetActive(true);
			
				int currMoney = SPlayerPrefs.GetInt("SMoney");
				currMoney += zarplata;
				SPlayerPrefs.SetInt("SMoney", currMoney);
				MoneyLabelControl.Instance.UpdateFromPrefs();
			}
		}
		//End Route check 02.09.17*************************************

	}

	public void showShtraf(int type)
	{

		// Type 0 charges 150, 1 charges 100 and 2 charges 50. Any other type does nothing.
		switch(type)
		{
			case 0: ShowShtraf1();
				break;
			case 1: ShowShtraf2();
				break;
			case 2: ShowShtraf3();
				break;
			
		}
	}

	public void CloseSprZP_Click()
	{
		sprPlusZP.SetActive(false);
	}

	private void ShowShtraf1()
	{
		labTypeShtraf.text = shtr1;
		labShtrafValue.text = "-150$";
		minusShtraf = 150;
		showShtrafflag = true;
	}

	private void ShowShtraf2()
	{
		labTypeShtraf.text = shtr2;
		labShtrafValue.text = "-100$";
		minusShtraf = 100;
		showShtrafflag = true;
	}

	private void ShowShtraf3()
	{
		labTypeShtraf.text = shtr3;
		labShtrafValue.text = "-50$";
		minusShtraf = 50;
		showShtrafflag = true;
	}


		

	public void ButGasPlus_Click()
	{
		sprGasolinePlus.SetActive(true);
	}
	public void GasolinePlusClose_Click()
	{
		sprGasolinePlus.SetActive(false);
	}
	public void GasolinePlusWatchVideo_Click()
	{
		sprGasolinePlus.SetActive(false);
		typeBonus = 0;
		isUpBak = true;

		// Unity Ads is tried first, with HandleShowResult as its callback. If it is not ready, the
		// GoogleMobileAd video is shown and its close handler grants the reward. An empty zoneID
		// is passed as null, and the game is paused in either case.
		if (Advertisement.IsReady()) 
		{
			if (string.IsNullOrEmpty(zoneID)) 
			{
				zoneID = null;
			}
			
			this.options = new ShowOptions();
			this.options.resultCallback = HandleShowResult;
			Advertisement.Show(zoneID, this.options);
		}
		else
		{
			//Admob
			GoogleMobileAd.ShowRewardedVideo ();
		}

		if (NGameMenu.Instance)
		{
			NGameMenu.Instance.OnPauseButton_Click();
		}
	}
	public void GiveFullBakOK_Click()
	{
		sprGiveFullBak.SetActive(false);
	}

	//*************
	public void ButRemontPlus_Click()
	{
		sprRemontPlus.SetActive(true);
	}
	public void RemontPlusClose_Click()
	{
		sprRemontPlus.SetActive(false);
	}
	public void RemontPlusWatchVideo_Click()
	{
		sprRemontPlus.SetActive(false);
		typeBonus = 1;
		isUpBak = false;

		// Same ad flow as the gasoline button, with typeBonus 1.
		if (Advertisement.IsReady()) 
		{
			if (string.IsNullOrEmpty(zoneID)) 
			{
				zoneID = null;
			}
			
			this.options = new ShowOptions();
			this.options.resultCallback = HandleShowResult;
			Advertisement.Show(zoneID, this.options);
		}
		else
		{
			//Admob
			GoogleMobileAd.ShowRewardedVideo ();
		}

		if (NGameMenu.Instance)
		{
			NGameMenu.Instance.OnPauseButton_Click();
		}
	}

	public void ZpPlusWatchVideo_Click()
	{
		sprPlusZP.SetActive(false);
		// typeBonus 2 makes the reward the salary bonus that FixedUpdate pays through
		// clickingToWatch2. isUpBak is left unchanged here.
		typeBonus = 2;

		if (Advertisement.IsReady()) 
		{
			if (string.IsNullOrEmpty(zoneID)) 
			{
				zoneID = null;
			}
			
			this.options = new ShowOptions();
			this.options.resultCallback = HandleShowResult;
			Advertisement.Show(zoneID, this.options);
		}
		else
		{
			//Admob
			GoogleMobileAd.ShowRewardedVideo ();
		}

		if (NGameMenu.Instance)
		{
			NGameMenu.Instance.OnPauseButton_Click();
		}
	}
	public void GiveFullRemontOK_Click()
	{
		sprFullRemont.SetActive(false);
	}
	//**********


	public void SaveLFuelLevelAndCrashMesh()
	{
		this.saveRaschodniki = true;
	}



	private void HandleShowResult(ShowResult result)
	{
		// Only Finished grants the reward for the current typeBonus. Skipped and Failed clear the
		// same flags and hide the confirmation popups.
		switch (result)
		{
			
		case ShowResult.Finished:
			
			if(typeBonus == 0)
			{
				this.clickingToWatch = true;
				sprGiveFullBak.SetActive(true);
			}
			if(typeBonus == 1)
			{
				this.clickingToWatch1 = true;
				sprFullRemont.SetActive(true);
			}
			if(typeBonus == 2)
			{
				this.clickingToWatch2 = true;
			}
			break;
			
		case ShowResult.Skipped:
			
			if(typeBonus == 0)
			{
				this.clickingToWatch = false;
				sprGiveFullBak.SetActive(false);
			}
			if(typeBonus == 1)
			{
				this.clickingToWatch1 = false;
				sprFullRemont.SetActive(false);
			}
			if(typeBonus == 2)
			{
				this.clickingToWatch2 = false;
			}
			break;

		case ShowResult.Failed:
			
			if(typeBonus == 0)
			{
				this.clickingToWatch = false;
				sprGiveFullBak.SetActive(false);
			}
			if(typeBonus == 1)
			{
				this.clickingToWatch1 = false;
				sprFullRemont.SetActive(false);
			}
			if(typeBonus == 2)
			{
				this.clickingToWatch2 = false;
			}
			break;
			
		}
	}


	private void HandleOnRewardedVideoLoaded()
	{
		
	}
	
	private void HandleOnRewardedVideoAdClosed()
	{
		// Grants the reward for the current typeBonus as soon as the video closes, then requests
		// the next video so one is ready for the following press.
		if(typeBonus == 0)
		{
			this.clickingToWatch = true;
			sprGiveFullBak.SetActive(true);
		}
		if(typeBonus == 1)
		{
			this.clickingToWatch1 = true;
			sprFullRemont.SetActive(true);
		}
		if(typeBonus == 2)
		{
			this.clickingToWatch2 = true;
		}
		GoogleMobileAd.LoadRewardedVideo ();
	}






}
