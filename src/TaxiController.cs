/*
 * Runs the taxi job loop. A timer in FixedUpdate samples up to four pickup points by distance band
 * from the player, picks random destinations and prices each order. GetWork_Click spawns a
 * passenger at the chosen order's pickup, GenerateFinishPoint spawns the destination and switches
 * to DriveToFinish, and reaching it calls FinishTaxiWork, which pays the fare and counts trips
 * toward salary. wstate decides which panel is shown, and the arrow follows the path in
 * carPathControl, whose target each spawn step sets. Fines fade a banner before deducting money,
 * and rewarded video ads raise reward flags through HandleShowResult.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class TaxiController : MonoBehaviour {

	/// <summary>
	/// Set in Start rather than Awake, so it stays null for other scripts until this Start has run.
	/// </summary>
	public static TaxiController Instance;	
	public Transform player;
	
	public enum WorkState{
		Disable,
		FindPassenger,
		DriveToFinish
	}
	/// <summary>
	/// Current job phase, which FixedUpdate switches panels and behaviour on. Disable means waiting
	/// for an order to be chosen, not that the controller is off.
	/// </summary>
	public WorkState wstate;
	public AdMobBannerInterstitial adInterstetial;
	
	/// <summary>
	/// Read once in Start; picks Russian or English for every label and prompt.
	/// </summary>
	private SystemLanguage language;
	
	public UILabel labGetWork;
	
	public Transform arrow;
	public MapController mapContr;
	private bool followArrow = false;
	public Transform arrowTarget;
	public GameObject chooseWindow;
	public GameObject infoWindow;
	public GameObject schetchikWindow;
	
	public UILabel labChoose1;
	public UILabel labChoose2;
	public UILabel labChoose3;
	public UILabel labChoose4;
	public UILabel labDoZyav1;
	public UILabel labDoZyav2;
	public UILabel labDoZyav3;
	public UILabel labDoZyav4;
	public GameObject galka1;
	public GameObject galka2;
	public GameObject galka3;
	public GameObject galka4;
	
	public int choosenNumberZakaz;
	/// <summary>
	/// Straight-line distance from the player to each entry of spawnPassangPoints, with the same
	/// indexing; refilled by UpdateDistances.
	/// </summary>
	private float[] distanceToPassPoints;
	/// <summary>
	/// Indices into spawnPassangPoints grouped by distance band (under 200, 200-450, 450-700, 700
	/// and up), rebuilt on each refresh.
	/// </summary>
	private int[] band1;
	private int[] band2;
	private int[] band3;
	private int[] band4;
	/// <summary>
	/// Random index into spawnFinishPoints for each of the four order slots.
	/// </summary>
	private int fin1;
	private int fin2;
	private int fin3;
	private int fin4;
	/// <summary>
	/// Navmesh path length in metres from each slot's destination to its pickup; divided by 1000
	/// for per-km pricing.
	/// </summary>
	private float ras1;
	private float ras2;
	private float ras3;
	private float ras4;
	/// <summary>
	/// Pickup spawn index for each order slot, or -1 when the slot is empty and its row is hidden.
	/// </summary>
	private int id1;
	private int id2;
	private int id3;
	private int id4;
	
	public UILabel labDistForPasseng;
	public UILabel labCansel;
	public UILabel labTaximeter;
	public UILabel labTarif1;
	public UILabel labTarif1Value;
	public UILabel labTarif2;
	public UILabel labTarif2Value;
	public UILabel labTarif3;
	public UILabel labTarif3Value;
	
	/// <summary>
	/// Chosen order's trip length in km, captured by GenerateFinishPoint and paid out by
	/// FinishTaxiWork.
	/// </summary>
	private float zayavkaDistance;
	
	public GameObject passengerPrefab;
	public Transform[] spawnPassangPoints;	
	public GameObject[] sittingPrefab;
	public GameObject finishPointPrefab;
	public Transform[] spawnFinishPoints;	
	public Transform targetToPassenger;
	public GameObject sprShtrafi;
	public UISprite uisprShtrafi;
	public UILabel labTypeShtraf;
	public UILabel labShtrafValue;
	private string shtr1;
	private string shtr2;
	private string shtr3;
	private bool showShtrafflag = false;
	private float timerShow2 = 0;
	private bool goUp2 = true;
	private Color curColorPlus2;
	private int minusShtraf;
	private string doZayavki;
	private string doPassengera;
	private string metr;
	/// <summary>
	/// Which reward the pending ad grants: 0 from the gasoline panel, 1 from the repair panel, 2
	/// from the salary panel; -1 until an ad is requested.
	/// </summary>
	private int typeBonus = -1;
	
	public GameObject sprGasolinePlus;
	public GameObject sprGiveFullBak;
	public GameObject butGasolinePlus;
	public UILabel labText1;
	public UILabel labText2;
	public UILabel labWatch;
	public bool clickingToWatch = false;
	
	public GameObject sprRemontPlus;
	public GameObject sprFullRemont;
	public GameObject butRemontPlus;
	public UILabel labText11;
	public UILabel labText12;
	public UILabel labWatch1;
	public bool clickingToWatch1 = false;
	
	public GameObject sprPlusZP;
	public UILabel labNachislenie;
	public UILabel labZpValue;
	public UILabel labPlusPremia;
	public UILabel labSmotret;
	private bool clickingToWatch2 = false;
	
	private ShowOptions options;
	private string zoneID = "rewardedVideo";
	private bool hasInterstitialCB = false;
	
	public bool saveRaschodniki = false;
	private int numTaxi;
	/// <summary>
	/// Starts at 0.3 so the first order list appears shortly after start; each refresh then resets
	/// it to 10 seconds.
	/// </summary>
	private float timerUpdateDistances = 0.3f;
	/// <summary>
	/// Fare multiplier, 1 unless the stored ItsDay value is 1.
	/// </summary>
	private float koef;
	private float price1;
	private float price2;
	private float price3;
	private float price4;
	
	void Start () {
		Instance = this;
		
		// Index of the chosen vehicle into the GameInfo price and salary arrays.
		numTaxi = PlayerPrefs.GetInt("ChoosenBus");
		
		language = Application.systemLanguage;
		if(language == SystemLanguage.Russian){
			labGetWork.text = "ВЫБРАТЬ";
			labCansel.text = "ОТМЕНА";
			labTaximeter.text = "СЧЕТЧИК";
			labTarif1.text = "Цена за посадку:";
			labTarif2.text = "Тариф:";
			labTarif3.text = "Осталось:";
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
			doZayavki = " до заявки на ";
			doPassengera = "До пассажира: ";
			metr = "м.";
		}else{
			labGetWork.text = "SELECT";
			labCansel.text = "CANSEL";
			labTaximeter.text = "TAXIMETER";
			labTarif1.text = "Prepay:";
			labTarif2.text = "Tariff:";
			labTarif3.text = "Left:";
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
			doZayavki = " to work for ";
			doPassengera = "To passenger: ";
			metr = "m.";
		}
		
		wstate = WorkState.Disable;
		
		goUp2 = true;
		// Working copy of the fine banner's colour; the fade edits its alpha and writes it back
		// each step.
		curColorPlus2 = uisprShtrafi.color;
		
		ShowMessage0();
		
		targetPosition = new Vector3(0,0,0);
		newArrowTarget = new Vector3(0,0,0);

		// Must be sized before the first refresh in FixedUpdate, which writes into it by spawn
		// index.
		distanceToPassPoints = new float[spawnPassangPoints.Length];
		
		koef = 1;
		int itsday = PlayerPrefs.GetInt("ItsDay");
		if(itsday == 1){
			koef = GameInfo.Instance.koefForNight;
		}
	}
	void OnDisable(){
	}
	/// <summary>
	/// Inside FixedUpdate, Unity's Time.deltaTime returns the fixed step, so the timers and fades
	/// here advance in fixed-step time.
	/// </summary>
	void FixedUpdate () {
		
		switch(wstate)
		{
			case WorkState.Disable:
				chooseWindow.SetActive(true);
				infoWindow.SetActive(false);
				schetchikWindow.SetActive(false);
				arrow.gameObject.SetActive(false);
				mapContr.targetTform.gameObject.SetActive(false);
				carPathControl.target = Vector3.zero;
				if(timerUpdateDistances > 0){
					timerUpdateDistances -= Time.deltaTime;
				}else{
					// Refresh: resamples pickups, resets the selection to slot 0, picks new random
					// destinations and measures each trip along the navmesh. Slots left at -1 keep
					// their old ras values, but their rows are hidden below.
					timerUpdateDistances = 10;
					UpdateDistances();
					ButtonChoose1_Click();
					fin1 = Random.Range(0, spawnFinishPoints.Length);
					fin2 = Random.Range(0, spawnFinishPoints.Length);
					fin3 = Random.Range(0, spawnFinishPoints.Length);
					fin4 = Random.Range(0, spawnFinishPoints.Length);
					
					ras1 = CalculateDistanseOnNavigation(spawnFinishPoints[fin1].position, spawnPassangPoints[id1].position);
					if(id2 != -1)
						ras2 = CalculateDistanseOnNavigation(spawnFinishPoints[fin2].position, spawnPassangPoints[id2].position);
					if(id3 != -1)
						ras3 = CalculateDistanseOnNavigation(spawnFinishPoints[fin3].position, spawnPassangPoints[id3].position);
					if(id4 != -1)
						ras4 = CalculateDistanseOnNavigation(spawnFinishPoints[fin4].position, spawnPassangPoints[id4].position);
					
				}
				
				// Labels and prices are redrawn every step so the pickup distance tracks the
				// moving player. Fare = boarding price + koef_KM * per-km price * km, then times
				// koef; e.g. boarding 10, koef_KM 1, 20 per km, ras1 1500 m and koef 1 give 10 +
				// 20 * 1.5 = 40 $.
				labChoose1.text = Vector3.Distance(player.position, spawnPassangPoints[id1].position).ToString("N0")+metr;
				price1 = GameInfo.Instance.pricesPosadka[numTaxi] + GameInfo.Instance.koef_KM*GameInfo.Instance.pricesForKm[numTaxi]*ras1/1000;
				price1 *= koef;
				labDoZyav1.text = doZayavki + price1.ToString("N0") +" $";
				
				if(id2 == -1){
					labChoose2.gameObject.SetActive(false);
				}else{
					labChoose2.gameObject.SetActive(true);
					labChoose2.text = Vector3.Distance(player.position, spawnPassangPoints[id2].position).ToString("N0")+metr;
					price2 = GameInfo.Instance.pricesPosadka[numTaxi] + GameInfo.Instance.koef_KM*GameInfo.Instance.pricesForKm[numTaxi]*ras2/1000;
					price2 *= koef;
					labDoZyav2.text = doZayavki + price2.ToString("N0") +" $";
				}
				
				if(id3 == -1){
					labChoose3.gameObject.SetActive(false);
				}else{
					labChoose3.gameObject.SetActive(true);
					labChoose3.text = Vector3.Distance(player.position, spawnPassangPoints[id3].position).ToString("N0")+metr;
					price3 = GameInfo.Instance.pricesPosadka[numTaxi] + GameInfo.Instance.koef_KM*GameInfo.Instance.pricesForKm[numTaxi]*ras3/1000;
					price3 *= koef;
					labDoZyav3.text = doZayavki + price3.ToString("N0") +" $";
				}
				
				if(id4 == -1){
					labChoose4.gameObject.SetActive(false);
				}else{
					labChoose4.gameObject.SetActive(true);			
					labChoose4.text = Vector3.Distance(player.position, spawnPassangPoints[id4].position).ToString("N0")+metr;
					price4 = GameInfo.Instance.pricesPosadka[numTaxi] + GameInfo.Instance.koef_KM*GameInfo.Instance.pricesForKm[numTaxi]*ras4/1000;
					price4 *= koef;
					labDoZyav4.text = doZayavki + price4.ToString("N0") +" $";
				}
			break;
			
			case WorkState.FindPassenger:
				chooseWindow.SetActive(false);
				infoWindow.SetActive(true);
				schetchikWindow.SetActive(false);
				arrow.gameObject.SetActive(true);
				mapContr.targetTform.gameObject.SetActive(true);
				// linePositions is the path built by carPathControl; its last point is the target
				// and index 1 is the next corner the arrow turns toward.
				lng = carPathControl.linePositions.Length;
				if(lng > 1){
					newArrowTarget = carPathControl.linePositions[lng-1];
					// Lerp by 8 * deltaTime eases the arrow toward the next corner instead of
					// snapping to it.
					arrow.rotation = Quaternion.Lerp(arrow.rotation, Quaternion.LookRotation(carPathControl.linePositions[1]-arrow.position), 8 * Time.deltaTime);
					// The shown distance is straight-line from the player to the path end, not the
					// path length.
					labDistForPasseng.text = doPassengera + Vector3.Distance(player.position, newArrowTarget).ToString("N0")+" m";
				}
			break;
			
			case WorkState.DriveToFinish:
				chooseWindow.SetActive(false);
				infoWindow.SetActive(false);
				schetchikWindow.SetActive(true);
				arrow.gameObject.SetActive(true);
				mapContr.targetTform.gameObject.SetActive(true);
				lng = carPathControl.linePositions.Length;
				// The arrival test below sits inside this check, so it runs only while the path
				// has at least two points.
				if(lng > 1){
					newArrowTarget = carPathControl.linePositions[lng-1];
					arrow.rotation = Quaternion.Lerp(arrow.rotation, Quaternion.LookRotation(carPathControl.linePositions[1]-arrow.position), 8 * Time.deltaTime);
					labTarif3Value.text = Vector3.Distance(player.position, newArrowTarget).ToString("N0")+" m";
					// Arrived: the finish point goes and the trip is paid. The finish is read from
					// targetPosition, which is current even before the path is rebuilt.
					if(Vector3.Distance(player.position, targetPosition) < 5f){
						Destroy(arrowTarget.gameObject);
						FinishTaxiWork();
					}
				}
			break;
			
		}
		
		// Fine banner: alpha rises by 0.2 per second until timerShow2 reaches 1 (about 5 s), then
		// falls by 0.1 per second back to 0 (about 10 s); only then is the fine deducted. A fine
		// raised during the fade replaces the amount, so only the minusShtraf held at the end is
		// charged.
		if(showShtrafflag){
			sprShtrafi.SetActive(true);
			if(timerShow2 < 1 && goUp2){
				timerShow2 += 0.2f * Time.deltaTime;
				curColorPlus2.a += 0.2f * Time.deltaTime;
			}else{
				goUp2 = false;
			}
			if(!goUp2){
				if(timerShow2 > 0){
					timerShow2 -= 0.1f * Time.deltaTime;
					curColorPlus2.a -= 0.1f * Time.deltaTime;
				}else{
					showShtrafflag = false;
					int money = SPlayerPrefs.GetInt("SMoney");
					// The balance never goes negative: 60 $ with a 100 $ fine becomes 0, and an
					// exact match also lands in the else branch and becomes 0.
					if(money - minusShtraf > 0){
						money -= minusShtraf;
						SPlayerPrefs.SetInt("SMoney", money);
						MoneyLabelControl.Instance.UpdateFromPrefs();
					}else{
						SPlayerPrefs.SetInt("SMoney", 0);
						MoneyLabelControl.Instance.UpdateFromPrefs();
					}
					goUp2 = true;
				}
			}
			uisprShtrafi.color = curColorPlus2;
		}else{
			sprShtrafi.SetActive(false);
		}
		
		// Set by HandleShowResult after a completed salary-bonus ad and consumed once here. Adds
		// half the vehicle's salary with integer division, so 75 gives 37.
		if(clickingToWatch2){
			clickingToWatch2 = false;
			int plusMoney2 = GameInfo.Instance.zarplats[numTaxi]/2;
			int money2 = SPlayerPrefs.GetInt("SMoney");
			money2 += plusMoney2;
			SPlayerPrefs.SetInt("SMoney", money2);
			MoneyLabelControl.Instance.UpdateFromPrefs();
		}
		
	}
	
	/// <summary>
	/// Two passes: the first counts points per band to size the arrays, the second stores each
	/// spawn index in its band. Band bounds are half-open, so exactly 200 falls in band2 and
	/// exactly 700 in band4.
	/// </summary>
	private void UpdateDistances(){
		for(int i = 0; i < spawnPassangPoints.Length; i++){
			distanceToPassPoints[i] = Vector3.Distance(spawnPassangPoints[i].position, player.position);
		}
		int band1Length = 0;
		int band2Length = 0;
		int band3Length = 0;
		int band4Length = 0;
		for(int x = 0; x < distanceToPassPoints.Length; x++){
			if(distanceToPassPoints[x] < 200){
				band1Length ++;
			}
			if(distanceToPassPoints[x] >= 200 && distanceToPassPoints[x] < 450){
				band2Length ++;
			}
			if(distanceToPassPoints[x] >= 450 && distanceToPassPoints[x] < 700){
				band3Length ++;
			}
			if(distanceToPassPoints[x] >= 700){
				band4Length ++;
			}
		}
		
		band1 = new int[band1Length];
		band2 = new int[band2Length];
		band3 = new int[band3Length];
		band4 = new int[band4Length];
		
		int idx1 = 0;
		int idx2 = 0;
		int idx3 = 0;
		int idx4 = 0;
		for(int x = 0; x < distanceToPassPoints.Length; x++){
			if(distanceToPassPoints[x] < 200){
				band1[idx1] = x;
				idx1 ++;
			}
			if(distanceToPassPoints[x] >= 200 && distanceToPassPoints[x] < 450){
				band2[idx2] = x;
				idx2 ++;
			}
			if(distanceToPassPoints[x] >= 450 && distanceToPassPoints[x] < 700){
				band3[idx3] = x;
				idx3 ++;
			}
			if(distanceToPassPoints[x] >= 700){
				band4[idx4] = x;
				idx4 ++;
			}
		}
		
		id1 = -1;
		id2 = -1;
		id3 = -1;
		id4 = -1;
		
		// A band that is empty is skipped and the next non-empty farther band fills the slot, so
		// order slots are packed from id1 downward. An empty farther band is not sampled and its
		// slot stays -1.
		if(band1.Length > 0){
			int rand1 = Random.Range(0, band1.Length);
			id1 = band1[rand1];
			if(band2.Length > 0){
				int rand2 = Random.Range(0, band2.Length);
				id2 = band2[rand2];
				if(band3.Length > 0){
					int rand3 = Random.Range(0, band3.Length);
					id3 = band3[rand3];
					if(band4.Length > 0){
						int rand4 = Random.Range(0, band4.Length);
						id4 = band4[rand4];
					}
				}else if(band4.Length > 0){
					int rand4 = Random.Range(0, band4.Length);
					id3 = band4[rand4];
				}
			}else{
				// With band2 empty, id2 comes from band3, or from band4 if band3 is empty too; id3
				// and id4 stay -1.
				if(band3.Length > 0){
					int rand2 = Random.Range(0, band3.Length);
					id2 = band3[rand2];
				}else if(band4.Length > 0){
					int rand3 = Random.Range(0, band4.Length);
					id2 = band4[rand3];
				}
			}
		}else{
			// With band1 empty only id1 is filled, from the nearest non-empty band; the other
			// slots stay -1 even if more bands have points, and all four stay -1 when there are no
			// spawn points at all.
			if(band2.Length > 0){
				int rand1 = Random.Range(0, band2.Length);
				id1 = band2[rand1];
			}else{
				if(band3.Length > 0){
					int rand1 = Random.Range(0, band3.Length);
					id1 = band3[rand1];
				}else if(band4.Length > 0){
					int rand1 = Random.Range(0, band4.Length);
					id1 = band4[rand1];
				}
			}
		}
		
	}
	
	/// <summary>
	/// Snaps both points to the navmesh within 40 units and sums the segment lengths between path
	/// corners. Returns 0 when either point has no navmesh nearby, and also whenever the path has
	/// fewer than two corners, since the loop then adds nothing.
	/// </summary>
	private float CalculateDistanseOnNavigation(Vector3 pos1, Vector3 pos2){
		float dist = 0;
		NavMeshPath path = new NavMeshPath();
		NavMeshHit hit1, hit2;
		Vector3 p1;
		Vector3 p2;
		if(NavMesh.SamplePosition(pos1, out hit1, 40f, NavMesh.AllAreas)){
			p1 = hit1.position;
		}else{
			return 0;
		}
		if(NavMesh.SamplePosition(pos2, out hit2, 40f, NavMesh.AllAreas)){
			p2 = hit2.position;
		}else{
			return 0;
		}
		NavMesh.CalculatePath(p1, p2, NavMesh.AllAreas, path);
		for(int i = 0; i < path.corners.Length -1; i++){
			dist += Vector3.Distance(path.corners[i], path.corners[i+1]);
		}
		return dist;
	}
	
	/// <summary>
	/// Starts the selected order: the passenger is spawned at the pickup of the slot held in
	/// choosenNumberZakaz.
	/// </summary>
	public void GetWork_Click(){
		wstate = WorkState.FindPassenger;
		
		ShowMessage1();
		
		GenerateNewPassenger();
	}
	
	/// <summary>
	/// Returns to the order list; the current target object is removed after a 5 second delay
	/// rather than at once.
	/// </summary>
	public void CanselZakaz_Click(){
		wstate = WorkState.Disable;
		ShowMessage0();
		
		if(arrowTarget)
			Destroy(arrowTarget.gameObject, 5);
	}
	
	public CarPath carPathControl;
	
	public Vector3 targetForNavigation;
	
	private Vector3 targetPosition;
	private NavMeshHit navHit;
	private Vector3 newArrowTarget;
	private int lng;
	
	/// <summary>
	/// Uses the same slot as the passenger to pick the destination and its trip length in km,
	/// spawns the finish marker, points the path and map at it and switches to DriveToFinish. Any
	/// choosenNumberZakaz outside 0-3 falls back to slot 0.
	/// </summary>
	public void GenerateFinishPoint(){
		int fin;
		switch(choosenNumberZakaz){
			case 0: fin = fin1;
			zayavkaDistance = ras1/1000;
			break;
			
			case 1: fin = fin2;
			zayavkaDistance = ras2/1000;
			break;
			
			case 2: fin = fin3;
			zayavkaDistance = ras3/1000;
			break;
			
			case 3: fin = fin4;
			zayavkaDistance = ras4/1000;
			break;
			
			default: fin = fin1;
			zayavkaDistance = ras1/1000;
			break;
		}
		
		GameObject finishPoint = Instantiate(finishPointPrefab, spawnFinishPoints[fin].position, spawnFinishPoints[fin].rotation) as GameObject;
		finishPoint.transform.parent = this.transform;
		targetToPassenger = spawnFinishPoints[fin].FindChild("targetPass");
		
		// If no navmesh point lies within 20 units, targetPosition and the path target keep their
		// previous values.
		if(NavMesh.SamplePosition(finishPoint.transform.position, out navHit, 20, NavMesh.AllAreas)){
			targetPosition = navHit.position;
			carPathControl.target = targetPosition;
		}
		arrowTarget = finishPoint.transform;
		mapContr.busStopTform = arrowTarget;
		mapContr.ChangeTargetPoint();
		
		wstate = WorkState.DriveToFinish;
		
		labTarif1Value.text = GameInfo.Instance.pricesPosadka[numTaxi] + " $";
		// The tariff is shown without koef, while the fare paid in FinishTaxiWork is multiplied by
		// it.
		labTarif2Value.text = GameInfo.Instance.koef_KM*GameInfo.Instance.pricesForKm[numTaxi] + "$/km";
		
		ShowMessage2();
	}
	
	/// <summary>
	/// Spawns the passenger at the chosen slot's pickup, sets it to follow the player, and routes
	/// the path, arrow and map to it. The pickup index comes from id1-id4, so the chosen slot must
	/// hold a valid index when this runs.
	/// </summary>
	public void GenerateNewPassenger(){
		int idSPawn;
		switch(choosenNumberZakaz){
			case 0: idSPawn = id1;
			break;
			
			case 1: idSPawn = id2;
			break;
			
			case 2: idSPawn = id3;
			break;
			
			case 3: idSPawn = id4;
			break;
			
			default: idSPawn = id1;
			break;
		}
		
		GameObject pass = Instantiate(passengerPrefab, spawnPassangPoints[idSPawn].position, spawnPassangPoints[idSPawn].rotation) as GameObject;
		pass.transform.parent = this.transform;
		pass.GetComponent<PassengersControl>()._target = player;
		if(NavMesh.SamplePosition(pass.transform.position, out navHit, 20, NavMesh.AllAreas)){
			targetPosition = navHit.position;
			carPathControl.target = targetPosition;
		}
		arrow.gameObject.SetActive(true);
		arrowTarget = pass.transform;
		mapContr.busStopTform = arrowTarget;
		mapContr.ChangeTargetPoint();
	}
	
	/// <summary>
	/// Pays the trip and advances the salary counter. The fare uses the stored zayavkaDistance,
	/// already in km, and is truncated to int before it is shown and added.
	/// </summary>
	public void FinishTaxiWork(){
		wstate = WorkState.Disable;
		
		float zakazPrice = GameInfo.Instance.pricesPosadka[numTaxi] + GameInfo.Instance.koef_KM*GameInfo.Instance.pricesForKm[numTaxi]*zayavkaDistance;
		zakazPrice *= koef;
		int plusMoney = (int)zakazPrice;
		ShowMessage3(plusMoney);
		int money = SPlayerPrefs.GetInt("SMoney");
		money += plusMoney;
		
		// CheckZP counts trips toward salary: it rises to needZayavokForZP, and the next trip
		// resets it to 0 and adds the salary. With needZayavokForZP 3 the counter goes 0, 1, 2, 3
		// and the salary comes on the fourth trip.
		int zkVal = PlayerPrefs.GetInt("CheckZP");
		if(zkVal < GameInfo.Instance.needZayavokForZP){
			zkVal ++;
			PlayerPrefs.SetInt("CheckZP", zkVal);
		}else{
			zkVal = 0;
			PlayerPrefs.SetInt("CheckZP", zkVal);
			int zpvalue = GameInfo.Instance.zarplats[numTaxi];
			labZpValue.text = zpvalue + " $";
			sprPlusZP.SetActive(true);
			money += zpvalue;
		}
		
		SPlayerPrefs.SetInt("SMoney", money);
		MoneyLabelControl.Instance.UpdateFromPrefs();
		
		adInterstetial.ShowBanner();
	}
	
	public void CloseSprZP_Click(){
		sprPlusZP.SetActive(false);
	}
	
	/// <summary>
	/// Selects order slot 0 and shows only galka1; the timed refresh also calls this, so the
	/// selection returns to slot 0 every 10 seconds.
	/// </summary>
	public void ButtonChoose1_Click(){
		choosenNumberZakaz = 0;
		galka1.SetActive(true);
		galka2.SetActive(false);
		galka3.SetActive(false);
		galka4.SetActive(false);
	}
	public void ButtonChoose2_Click(){
		choosenNumberZakaz = 1;
		galka1.SetActive(false);
		galka2.SetActive(true);
		galka3.SetActive(false);
		galka4.SetActive(false);
	}
	public void ButtonChoose3_Click(){
		choosenNumberZakaz = 2;
		galka1.SetActive(false);
		galka2.SetActive(false);
		galka3.SetActive(true);
		galka4.SetActive(false);
	}
	public void ButtonChoose4_Click(){
		choosenNumberZakaz = 3;
		galka1.SetActive(false);
		galka2.SetActive(false);
		galka3.SetActive(false);
		galka4.SetActive(true);
	}
	
	/// <summary>
	/// Prompts go to WinMessagControl, which blinks them; the text follows the system language read
	/// in Start.
	/// </summary>
	public void ShowMessage0(){
		if(language == SystemLanguage.Russian){
			WinMessagControl.Instance.ShowMessageAttetion("Выберите заявку в левом окне экрана");
		}else{
			WinMessagControl.Instance.ShowMessageAttetion("Select taxi orders in the left window");
		}
	}
	public void ShowMessage1(){
		if(language == SystemLanguage.Russian){
			WinMessagControl.Instance.ShowMessageAttetion("Заберите пассажира");
		}else{
			WinMessagControl.Instance.ShowMessageAttetion("Take the passenger");
		}
	}
	public void ShowMessage2(){
		if(language == SystemLanguage.Russian){
			WinMessagControl.Instance.ShowMessageAttetion("Отправляйтесь к месту назначения");
		}else{
			WinMessagControl.Instance.ShowMessageAttetion("Go to your destination");
		}
	}
	public void ShowMessage3(int earned){
		if(language == SystemLanguage.Russian){
			WinMessagControl.Instance.ShowMessageAttetion("Перевозка завершена! Заработано: " + earned + " $");
		}else{
			WinMessagControl.Instance.ShowMessageAttetion("Complete! Earned: " + earned + " $ ");
		}
	}
	
	/// <summary>
	/// Type 0 charges 25 $, 1 charges 100 $, 2 charges 50 $; other values do nothing. The deduction
	/// waits until the banner fade in FixedUpdate ends.
	/// </summary>
	public void showShtraf(int type)
	{
		switch (type)
		{
			case 0:
				ShowShtraf1();
				break;
			
			case 1:
				ShowShtraf2();			
				break;
				
			case 2:
				ShowShtraf3();			
				break;
		}
	}
	
	private void ShowShtraf1()
	{
		labTypeShtraf.text = shtr1;
		labShtrafValue.text = "-25$";
		minusShtraf = 25;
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
	
	public void ButGasPlus_Click(){
		sprGasolinePlus.SetActive(true);
	}
	public void GasolinePlusClose_Click(){
		sprGasolinePlus.SetActive(false);
	}
	/// <summary>
	/// typeBonus marks this as the gasoline reward for HandleShowResult. When no ad is ready
	/// nothing is shown, but the pause call below still runs.
	/// </summary>
	public void GasolinePlusWatchVideo_Click(){
		sprGasolinePlus.SetActive(false);
		typeBonus = 0;
		if (Advertisement.IsReady())
		{
			// An empty placement id is passed to Show as null.
			if (string.IsNullOrEmpty (zoneID))
				zoneID = null;
			
			options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show(zoneID, options);
		}
		else
		{
		}
		if (NGameMenu.Instance){
			NGameMenu.Instance.OnPauseButton_Click();
		}
	}
	public void GiveFullBakOK_Click(){
		sprGiveFullBak.SetActive(false);
	}
	
	public void ButRemontPlus_Click(){
		sprRemontPlus.SetActive(true);
	}
	public void RemontPlusClose_Click(){
		sprRemontPlus.SetActive(false);
	}
	/// <summary>
	/// Same flow as the gasoline video, with typeBonus 1 for the repair reward.
	/// </summary>
	public void RemontPlusWatchVideo_Click(){
		sprRemontPlus.SetActive(false);
		typeBonus = 1;
		if (Advertisement.IsReady())
		{
			if (string.IsNullOrEmpty (zoneID))
				zoneID = null;
			
			options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show(zoneID, options);
		}
		else
		{
		}
		if (NGameMenu.Instance){
			NGameMenu.Instance.OnPauseButton_Click();
		}
	}
	
	/// <summary>
	/// Same flow with typeBonus 2; the bonus money is added later in FixedUpdate through
	/// clickingToWatch2.
	/// </summary>
	public void ZpPlusWatchVideo_Click(){
		sprPlusZP.SetActive(false);
		typeBonus = 2;
		if (Advertisement.IsReady())
		{
			if (string.IsNullOrEmpty (zoneID))
				zoneID = null;
			
			options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show(zoneID, options);
		}
		else
		{
		}
		if (NGameMenu.Instance){
			NGameMenu.Instance.OnPauseButton_Click();
		}
	}
	
	public void GiveFullRemontOK_Click(){
		sprFullRemont.SetActive(false);
	}
	
	/// <summary>
	/// Raises saveRaschodniki; nothing in this class clears it.
	/// </summary>
	public void SaveLFuelLevelAndCrashMesh(){
		saveRaschodniki = true;
	}
	
	/// <summary>
	/// Callback from Unity Ads. Finished raises the flag for the reward in typeBonus and opens its
	/// confirmation panel (there is none for the salary bonus); Skipped and Failed clear that flag
	/// and hide the panel.
	/// </summary>
	private void HandleShowResult (ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			if(typeBonus == 0){
				clickingToWatch = true;
				sprGiveFullBak.SetActive(true);
			}
			
			if(typeBonus == 1){
				clickingToWatch1 = true;
				sprFullRemont.SetActive(true);
			}
			if(typeBonus == 2){
				clickingToWatch2 = true;
			}
			break;
		case ShowResult.Skipped:
			if(typeBonus == 0){
				clickingToWatch = false;
				sprGiveFullBak.SetActive(false);
			}
			
			if(typeBonus == 1){
				clickingToWatch1 = false;
				sprFullRemont.SetActive(false);
			}
			if(typeBonus == 2){
				clickingToWatch2 = false;
			}
			break;
		case ShowResult.Failed:
			if(typeBonus == 0){
				clickingToWatch = false;
				sprGiveFullBak.SetActive(false);
			}
			
			if(typeBonus == 1){
				clickingToWatch1 = false;
				sprFullRemont.SetActive(false);
			}
			if(typeBonus == 2){
				clickingToWatch2 = false;
			}
			break;
		}
	}
}
