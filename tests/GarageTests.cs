/*
 * Checks the garage scene: unlocking and choosing maps, the back button, the car podiums and
 * detail level, reward ads, and the translated texts and tips. Click sends a named handler message
 * to a scene object, ShopControl unless another target is given, the same way a UI button would.
 * LoadGarage resets the game, sets the money pref and loads scene 2, then waits 0.1 seconds so the
 * start-up code has run before the first assertion.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using Xunit;

public class GarageTests
{
	static void Click(string method, string target = "ShopControl") { Game.Find(target).SendMessage(method); }

	static void LoadGarage(int money)
	{
		Game.Reset();
		PlayerPrefs.SetInt("SMoney", money);
		Host.Load(2);
		Game.Wait(0.1f);
	}

	[Fact]
	public void MapTwoUnlocksForItsPriceAndTheChosenMapLoadsWithProgress()
	{
		// Map 2 costs 300. With 500 it unlocks and leaves 200, and its lock and price are hidden.
		// The day/night choice stays hidden until the map is chosen a second time.
		LoadGarage(500);
		Assert.Equal("300 $", Game.Text("price1"));
		Click("Button_Play_Click");
		Assert.True(Game.Active("mapWindow"));
		// Using Game.Active as the predicate checks that none of these objects is active.
		Assert.DoesNotContain(new[] { "normalMode", "butGift", "shopWindow", "rewardWindow", "labLoading" }, Game.Active);

		Click("SelectMap2_Click");
		Game.Wait(0.1f);
		Assert.Equal(200, Game.Money);
		Assert.Equal("200 $", Game.Text("labMoney"));
		Assert.False(Game.Active("block1") || Game.Active("price1"));
		Assert.False(Game.Active("objDayNightSelect"));

		// NightSelect_Click writes 1 to ItsDay and moves the choice marker onto the night sprite.
		Click("NightSelect_Click");
		Assert.Equal(1, PlayerPrefs.GetInt("ItsDay"));
		Assert.Equal(Game.Find("sprNight").transform.position, Game.Find("sprChoosen").transform.position);
		Click("SelectMap2_Click");
		Assert.Equal(Game.Find("map2Tform").transform.position, Game.Find("choosenTform").transform.position);
		Assert.True(Game.Active("objDayNightSelect"));

		// Each of three frames must raise the loading bar. After them the label reads 50.0%, and
		// 0.1 seconds more loads scene 4.
		Click("ButtonSelectMap_Click");
		Assert.True(Game.Active("labLoading"));
		Assert.False(Game.Active("menuWidjet"));
		float last = -1;
		for (int i = 0; i < 3; i++)
		{
			Game.Wait(0.02f);
			Assert.True(Game.Get<UIProgressBar>("loadingBar").value > last);
			last = Game.Get<UIProgressBar>("loadingBar").value;
		}
		Assert.Equal("50.0%", Game.Text("labLoadingPercent"));
		Game.Wait(0.1f);
		Assert.Contains("the game loads scene 4", Game.Log.ToString());
	}

	[Fact]
	public void TooLittleMoneyOpensThePopupAndKeepsTheMapLocked()
	{
		// With only 10 money, map 3 is not bought: the popup opens, the lock and price stay, the
		// money stays at 10, and openMap3 stays 0.
		LoadGarage(10);
		Click("Button_Play_Click");
		Click("SelectMap3_Click");
		Assert.True(Game.Active("sprNeHvataet"));
		Assert.True(Game.Active("block2") && Game.Active("price2"));
		Assert.Equal(10, Game.Money);
		Assert.Equal(0, PlayerPrefs.GetInt("openMap3"));
		Click("CloseUAdsWindow_Click");
		Assert.False(Game.Active("sprNeHvataet"));
	}

	[Fact]
	public void BackReturnsToTheMainViewAndOnlyFromThereLeavesForTheMenu()
	{
		// Back from the shop returns to the main view without loading anything; only a second
		// Back, pressed from the main view, loads scene 1.
		LoadGarage(0);
		Click("OnShopButton_Click");
		Assert.True(Game.Active("shopWindow") && !Game.Active("normalMode"));
		Click("Button_Back_Click");
		Game.Wait(0.02f);
		Assert.True(Game.Active("normalMode") && !Game.Active("shopWindow"));
		Assert.DoesNotContain("loads scene", Game.Log.ToString());
		Click("Button_Back_Click");
		Game.Wait(0.02f);
		Assert.Contains("the game loads scene 1", Game.Log.ToString());
	}

	[Fact]
	public void TheNextCarStandsOnItsPodiumLowDetailSwapsAndADragTurnsThePodium()
	{
		Game.Reset();
		// Setting LowerDetail to 1 before the load makes the garage hide reflections and shadows
		// and use the low light.
		PlayerPrefs.SetInt("LowerDetail", 1);
		Host.Load(2);
		Game.Wait(0.1f);
		Assert.False(Game.Active("reflections") || Game.Active("shadows"));
		Assert.True(Game.Active("lowLight"));

		GarazhCarsControl cars = Game.Get<GarazhCarsControl>();
		// CreateNextCar with "1" puts the new car on podium2 at (10,0,0) and hands the garage's
		// two bars to its InitialisationParametrs. Afterwards no object named myCar remains.
		Game.Find("GarazhCarsControl").SendMessage("CreateNextCar", "1");
		Game.Wait(0.02f);
		Assert.False(Game.Find("myCar"));
		Assert.Equal(Game.Find("podium2").transform, cars.myCar.transform.parent);
		Assert.Equal(new Vector3(10, 0, 0), cars.myCar.transform.position);
		Assert.Same(cars.barBenz, cars.myCar.GetComponent<InitialisationParametrs>().barBenz);
		Assert.Same(cars.barRemont, cars.myCar.GetComponent<InitialisationParametrs>().barRemont);

		// A pointer down on Swipe with Mouse X at 32, held for one second, turns the podium so its
		// up vector tilts toward positive x. Pointer up sets the Swipe input back to zero.
		Input.mousePosition = new Vector3(640, 360, 0);
		Input.axes["Mouse X"] = 32;
		Game.Get<EventTrigger>("Swipe").OnPointerDown(new PointerEventData());
		Game.Wait(1);
		Vector3 up = Game.Find("RotatePodium").transform.rotation * Vector3.up;
		Assert.True(up.x > 0.1f);
		Game.Get<EventTrigger>("Swipe").OnPointerUp(new PointerEventData());
		Assert.Equal(Vector2.zero, Game.Get<Swipe>("Swipe").input);
	}

	[Fact]
	public void OnlyAFinishedAdOpensTheRewardWindowAndWithNoneReadyNothingOpens()
	{
		// With no ad ready, CheckRewardAd is false and nothing opens. A skipped ad counts as ready
		// but still opens no result window. Only a finished ad, or a ready GoogleMobileAd rewarded
		// video, opens it.
		Game.Load(2);
		Game.Wait(0.1f);
		RewardControl reward = Game.Get<RewardControl>();
		Assert.False(reward.CheckRewardAd());
		reward.ShowRewardAd();
		Assert.False(Game.Active("resultWindow"));

		Advertisement.ready = ShowResult.Skipped;
		Assert.True(reward.CheckRewardAd());
		reward.ShowRewardAd();
		Assert.False(Game.Active("resultWindow"));

		Advertisement.ready = ShowResult.Finished;
		reward.ShowRewardAd();
		Assert.True(Game.Active("resultWindow"));

		Game.Find("resultWindow").SetActive(false);
		GoogleMobileAd.IsRewardedVideoReady = true;
		reward.ShowRewardAd();
		Assert.True(Game.Active("resultWindow"));
	}

	[Fact]
	public void RewardTextsFollowTheLanguageWithTheRewardedSum()
	{
		// The Russian texts put the RewardedSum pref, 50 here, into each label, and the shown tip
		// is one from the Russian tips list.
		Game.Reset(SystemLanguage.Russian);
		PlayerPrefs.SetInt("RewardedSum", 50);
		Host.Load(2);
		Game.Wait(0.1f);
		Assert.Equal("Видео", Game.Text("labVideo1"));
		Assert.Equal("+ 50", Game.Text("labPlusMoney2"));
		Assert.Equal("Не хватает денег? Заработай 50$, посмотрев видео.", Game.Text("labNeHvataet"));
		Assert.Equal("50$", Game.Text("labGettingMoney"));
		Assert.Contains(Game.Get<TranslateTips>().lab_Podskazka.text, Game.Get<TranslateTips>().rusPodskazki);
	}

	[Fact]
	public void TipsChangeAfterTenSecondsOrAClickAndTheTutorialHidesForGood()
	{
		// A tip changes only after about ten seconds: once cleared, it is still empty at 9.5
		// seconds and filled by 10.1. A click on the tip fills it at once.
		Game.Load(2);
		Game.Wait(0.1f);
		TipsControl tips = Game.Get<TipsControl>();
		Assert.Contains(tips.lab_Podskazka.text, tips.engPodskazki);
		tips.lab_Podskazka.text = "";
		Game.Wait(9.5f);
		Assert.Equal("", tips.lab_Podskazka.text);
		Game.Wait(0.6f);
		Assert.Contains(tips.lab_Podskazka.text, tips.engPodskazki);
		tips.lab_Podskazka.text = "";
		Click("OnTip_click", "TipsControl");
		Assert.Contains(tips.lab_Podskazka.text, tips.engPodskazki);

		// Step1_Click hides the tutorial, and it stays hidden after a reload with the prefs kept.
		Assert.True(Game.Active("ObuchenieContr"));
		Click("Step1_Click", "ObuchenieContr");
		Assert.False(Game.Active("ObuchenieContr"));
		Host.Load(2);
		Assert.False(Game.Active("ObuchenieContr"));
	}
}
