/*
 * Drives a garage menu as a state machine: assigning the private state property hides every panel
 * through DisableAllControls and then shows the panel for the new state. Button handlers set the
 * state, buy locked maps by deducting SMoney from SPlayerPrefs and storing openMap2 or openMap3 in
 * PlayerPrefs, and choose the level index and the day or night flag. Choosing a map switches to
 * Loading and starts a coroutine that loads numLevel asynchronously while updating the bar and the
 * percent label.
 */
using UnityEngine;
using System.Collections;

public class ShopControl : MonoBehaviour {
	public static ShopControl Instance;

	public GameObject butGift;
	public GameObject rewardWindow;

	public GameObject butShop;
	public GameObject butPlusM;
	public GameObject shopWindow;

	public GameObject mapWindow;
	public Transform map1Tform;
	public Transform map2Tform;
	public Transform map3Tform;
	public Transform choosenTform;
	public GameObject block1;
	public GameObject block2;
	public GameObject price1;
	public GameObject price2;

	public int priceOpenMap2;
	public int priceOpenMap3;
	public Transform sprDay;
	public Transform sprNight;
	public Transform sprChoosen;
	public GameObject objDayNightSelect;

	public enum shopState{
		Normal,
		Pokraska,
		Tuning,
		RewardWindow,
		ShopWindow,
		MapWindow,
		Loading
	};
	shopState st;
	public UILabel lab_money;
	int money;

	public AdMobBannerInterstitial AdMobInterst;
	public GameObject sprNeHvataet;

	ConnectionTesterStatus connectionTestResult = ConnectionTesterStatus.Undetermined;

	/// <summary>
	/// Scene index loaded by LoadNewLevel; 3 is map 1, and SelectMap2_Click or SelectMap3_Click set
	/// 4 or 5 once those maps are open.
	/// </summary>
	int numLevel = 3;
	public GameObject labLoading;
	public GameObject menuWidjet;
	public GameObject normalMode;
	
	public GameObject pokrasMode;
	public GameObject TuningMode;


	public UIProgressBar loadingBar;
	public UILabel labLoadingPercent;

	/// <summary>
	/// Setting this property is what changes the UI; writing st directly would leave the panels as
	/// they were. Assigning the same state again re-runs its Show method.
	/// </summary>
	shopState state{
		get{
			return st;
		}
		set{
			st = value;

			switch (st)
			{
			case shopState.Normal:
				ShowNormal();
				break;
			case shopState.Pokraska:
				ShowPokraskaWindow ();
				break;
			case shopState.Tuning:
				ShowTuningWindow ();
				break;
			case shopState.RewardWindow:
				ShowRewardWindow ();
				break;
			case shopState.ShopWindow:
				ShowShopWindow ();
				break;
			case shopState.MapWindow:
				ShowMapWindow ();
				break;
			case shopState.Loading:
				ShowLoading();
				break;
			}
		}
	}

	public shopState State{
		get{
			return state;
		}
	}
	// Use this for initialization
	void Start () {
		Instance = this;

		state = shopState.Normal;

		// Day is the default each time the menu starts; NightSelect_Click stores 1.
		PlayerPrefs.SetInt ("ItsDay",0);
	
		price1.GetComponentInChildren<UILabel>().text = priceOpenMap2+" $";
		price2.GetComponentInChildren<UILabel>().text = priceOpenMap3+" $";
	}
	
	void ShowNormal () {
		DisableAllControls ();
		normalMode.SetActive (true);
		butGift.SetActive (true);
		butShop.SetActive (true);
		butPlusM.SetActive (true);
	}

	void ShowPokraskaWindow(){
		DisableAllControls();

		pokrasMode.SetActive (true);
	}

	void ShowTuningWindow(){
		DisableAllControls();

		TuningMode.SetActive (true);
	}

	void ShowRewardWindow(){
		DisableAllControls();

		rewardWindow.SetActive (true);
	}

	void ShowShopWindow(){
		DisableAllControls();

		shopWindow.SetActive (true);
	}

	void ShowMapWindow(){
		DisableAllControls();

		mapWindow.SetActive (true);

		// The block and price are hidden only when the stored flag is exactly 1, so a missing key,
		// read as 0, keeps the map locked.
		int a = PlayerPrefs.GetInt("openMap2");
		if(a == 1){
			block1.SetActive(false);
			price1.SetActive(false);
		}

		a = PlayerPrefs.GetInt("openMap3");
		if(a == 1){
			block2.SetActive(false);
			price2.SetActive(false);
		}
	}


	/// <summary>
	/// The menu widget is hidden only here, and DisableAllControls never turns it back on.
	/// </summary>
	void ShowLoading(){
		DisableAllControls();
		menuWidjet.SetActive (false);
		labLoading.SetActive (true);
	}

	void DisableAllControls(){
		labLoading.SetActive (false);
		normalMode.SetActive (false);
		
		pokrasMode.SetActive (false);
		TuningMode.SetActive (false);
		
		rewardWindow.SetActive (false);
		
		butGift.SetActive (false);
		butShop.SetActive (false);
		butPlusM.SetActive (false);
		
		shopWindow.SetActive (false);
		mapWindow.SetActive (false);
	}

	#region BUTTONS
	public void Button_Back_Click(){
		// Back from Normal leaves for scene 1; from any other state it returns to Normal.
		if(state == shopState.Normal){
			//open menu
			Application.LoadLevel(1);
		}else{
			state = shopState.Normal;
		}
	}

	public void Button_Play_Click(){
		state = shopState.MapWindow;
	}

	public void ButtonSelectMap_Click(){
		state = shopState.Loading;
		StartCoroutine (LoadNewLevel ());
	}

	public void ButtonPokraska_Click(){
		state = shopState.Pokraska;
	}

	public void ButtonTuning_Click(){
		state = shopState.Tuning;
	}

	public void ShowAdmobInt(){
		AdMobInterst.ShowBanner ();
	}

	public void SelectMap1_Click(){
		choosenTform.position = map1Tform.position;
		numLevel=3;
		objDayNightSelect.SetActive (true);
	}
	public void SelectMap2_Click(){
		int a = PlayerPrefs.GetInt ("openMap2");
		if(a == 1){
			choosenTform.position = map2Tform.position;
			numLevel=4;
			objDayNightSelect.SetActive (true);
		}else{
			// Example: with 500 money and a price of 300, 500-300 >= 0, so 200 is saved and the
			// map unlocks; with 200 money the not-enough message appears instead. Buying only
			// unlocks the map, so a second click is needed to select it.
			int m = SPlayerPrefs.GetInt ("SMoney");
			if(m-priceOpenMap2 >= 0){
				m-=priceOpenMap2;
				SPlayerPrefs.SetInt("SMoney", m);
				MoneyLabelControl.Instance.UpdateFromPrefs();

				PlayerPrefs.SetInt("openMap2",1);
				
				block1.SetActive(false);
				price1.SetActive(false);

			}else{
				ShowNeHvatet();
			}
		}
	}
	public void SelectMap3_Click(){
		int a = PlayerPrefs.GetInt ("openMap3");
		if(a == 1){
			choosenTform.position = map3Tform.position;
			numLevel=5;
			// Unlike maps 1 and 2, selecting map 3 hides the day/night selector, and ItsDay keeps
			// its last value.
			objDayNightSelect.SetActive (false);
		}else{
			int m = SPlayerPrefs.GetInt ("SMoney");
			if(m-priceOpenMap3 >= 0){
				m-=priceOpenMap3;
				SPlayerPrefs.SetInt("SMoney", m);
				MoneyLabelControl.Instance.UpdateFromPrefs();

				PlayerPrefs.SetInt("openMap3",1);
				
				block2.SetActive(false);
				price2.SetActive(false);
			}else{
				ShowNeHvatet();
			}
		}
	}

	public void DaySelect_Click(){
		PlayerPrefs.SetInt ("ItsDay",0);
		sprChoosen.position = sprDay.position;
	}
	public void NightSelect_Click(){
		PlayerPrefs.SetInt ("ItsDay",1);
		sprChoosen.position = sprNight.position;
	}

	public void ShowNeHvatet(){
		sprNeHvataet.SetActive (true);
	}
	
	public void CloseUAdsWindow_Click(){
		sprNeHvataet.SetActive (false);
	}

	#endregion

	IEnumerator LoadNewLevel(){
		AsyncOperation async = Application.LoadLevelAsync(numLevel);
		while (!async.isDone) {
			// Progress runs from 0 to 1 and is shown as a percentage with one decimal; for
			// example, 0.45 becomes "45.0%".
			loadingBar.value = async.progress;
			labLoadingPercent.text = (async.progress*100).ToString ("N1") + "%";
			yield return null;
		}
	}

	public void OnRewartButton_Click()
	{
		state = shopState.RewardWindow;
	}
	public void OnShopButton_Click()
	{
		state = shopState.ShopWindow;
	}

	bool TestConnection()
	{
		return true;
	}
}
