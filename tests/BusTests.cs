/*
 * Drives the bus scene through its stops, fares, salary, fines, ads, leaving passenger and
 * minimap, and checks the "SMoney" pref and the widget states that follow. LoadBus writes the
 * money pref before the scene loads, so each scene starts with that sum. Time moves only through
 * Game.Wait, so each assertion describes the state after that many simulated seconds. ServeStop
 * chains the approach, the door button and the boarding wait into one call. Several tests call
 * controller methods directly, skipping the trigger path, so that one rule can be checked on its
 * own.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class BusTests
{
	/// <summary>
	/// Reset deletes all prefs, so it must run before the money is written; Host.Load comes last so
	/// the scene starts with that sum.
	/// </summary>
	static BusController LoadBus(int money)
	{
		Game.Reset();
		PlayerPrefs.SetInt("SMoney", money);
		Host.Load(3);
		return Game.Get<BusController>();
	}

	/// <summary>Stands the bus at the stop, waits for the button, opens the doors and lets the
	/// passengers in; gives how many boarded.</summary>
	static int ServeStop(Transform stop)
	{
		// The boarded count is the change in sumTransported across this one stop, so passengers
		// from earlier stops are not counted.
		int before = BusController.Instance.sumTransported;
		Game.Find("BusAI").transform.position = stop.position;
		// After 1.5 seconds the circle is only about half full (see the first test), so 3.2
		// seconds gives it time to fill and show the door button.
		Game.Wait(3.2f);
		Assert.True(Game.Active("butOpenDoor"));
		// SendMessage reaches the click handler by its name, the same way the UI button would.
		Game.Find("BusController").SendMessage("OpenBusDoor_Click");
		// Eight seconds lets every boarding passenger get in before the count is read.
		Game.Wait(8);
		return BusController.Instance.sumTransported - before;
	}

	[Fact]
	public void AtTheStopTheDoorOpensThePassengersBoardAndTheNextStopIsTargeted()
	{
		// In a reset game the first load shows route 2; the reload at the end of this test, with
		// the prefs kept, shows route 1.
		BusController bus = LoadBus(1000);
		Game.Wait(0.1f);
		Assert.Equal("Route #2", Game.Text("labMarsrut"));
		Transform[] stops = bus.marsrut2;
		// After 1.5 seconds at the first stop the circle is showing and is between 0.3 and 0.7
		// full, and the door button is still hidden.
		Game.Find("BusAI").transform.position = stops[0].position;
		Game.Wait(1.5f);
		Assert.True(Game.Active("spriteCircle"));
		Assert.InRange(Game.Get<UISprite>("spriteFillAmontCircle").fillAmount, 0.3f, 0.7f);
		Assert.False(Game.Active("butOpenDoor"));

		// At the first stop passengers board but nobody pays, so the money stays at 1000.
		int boarded = ServeStop(stops[0]);
		Assert.InRange(boarded, 1, 3);
		Assert.Equal(boarded.ToString(), Game.Text("labPerevezValue"));
		Assert.True(Game.Get<Animation>("BusAI").isPlaying);
		Assert.Equal(1000, Game.Money);
		// Serving a stop turns off its own collider and turns on the next stop's, and both the map
		// and the path target move to the next stop.
		Assert.False(stops[0].GetComponent<Collider>().enabled);
		Assert.True(stops[1].GetComponent<Collider>().enabled);
		Assert.Equal(stops[1], bus.mapContr.busStopTform);
		Assert.Equal(stops[1].position, bus.carPathControl.target);

		// At the second stop each boarding passenger pays 20, so two passengers give 1000 + 40 =
		// 1040.
		int paying = ServeStop(stops[1]);
		Assert.InRange(paying, 1, 3);
		Assert.Equal(1000 + 20 * paying, Game.Money);
		Assert.False(Game.Active("redArrows"));

		// Host.Load without Game.Reset keeps the prefs, and this second load shows the other
		// route.
		Host.Load(3);
		Game.Wait(0.1f);
		Assert.Equal("Route #1", Game.Text("labMarsrut"));
	}

	[Fact]
	public void OnTheWrongSideOfTheRoadTheCircleNeverFills()
	{
		// Turned 180 degrees at the stop, the bus shows neither the circle nor the button, even
		// after five seconds.
		BusController bus = LoadBus(0);
		Game.Find("BusAI").transform.rotation = Quaternion.Euler(0, 180, 0);
		Game.Find("BusAI").transform.position = bus.marsrut2[0].position;
		Game.Wait(5);
		Assert.False(Game.Active("spriteCircle") || Game.Active("butOpenDoor"));
	}

	[Theory]
	[InlineData(false, false, 20)]
	[InlineData(true, false, 30)]
	[InlineData(true, true, 33)]
	public void NoFareAtTheFirstStopThenTheCityOrVillageFare(bool city, bool village, int fare)
	{
		// The first PlusSumTranspoted call, with no stop advanced yet, pays nothing. After
		// CheckNextBusStop the fare is 20 by default, 30 with itsBigCity set, and 33 with both
		// flags set. The short wait runs the scene's first frame after the flags are set.
		BusController bus = LoadBus(100);
		bus.itsBigCity = city;
		bus.itsVillage = village;
		Game.Wait(0.02f);
		bus.PlusSumTranspoted();
		Assert.Equal(100, Game.Money);
		bus.CheckNextBusStop();
		bus.PlusSumTranspoted();
		Assert.Equal(100 + fare, Game.Money);
	}

	[Fact]
	public void TheSalaryIsPaidWhenTheCounterReachesItsMark()
	{
		// With CheckZP at 3, one stop advance and one ActiveCurBusStop call pay a salary of 500
		// (100 becomes 600) and show its sprite; a second call pays nothing, and the counter reads
		// 1 afterwards.
		BusController bus = LoadBus(100);
		PlayerPrefs.SetInt("CheckZP", 3);
		Game.Wait(0.02f);
		bus.CheckNextBusStop();
		bus.ActiveCurBusStop();
		Assert.Equal(600, Game.Money);
		Assert.True(Game.Active("sprPlusZP"));
		Assert.Equal("500 $", Game.Text("labZpValue"));
		bus.ActiveCurBusStop();
		Assert.Equal(600, Game.Money);
		Assert.Equal(1, PlayerPrefs.GetInt("CheckZP"));
	}

	[Fact]
	public void AFineFadesAndIsChargedButNeverBelowZero()
	{
		// showShtraf(1) shows -100$ at once but charges nothing yet. Once the sprite has faded,
		// about 16 seconds in, the 100 is taken (120 becomes 20). A second fine starting from 20
		// leaves the money at 0, never a negative sum.
		BusController bus = LoadBus(120);
		Game.Wait(0.02f);
		bus.showShtraf(1);
		Game.Wait(1);
		Assert.True(Game.Active("sprShtrafi"));
		Assert.Equal("-100$", Game.Text("labShtrafValue"));
		Assert.Equal(120, Game.Money);
		Game.Wait(15);
		Assert.Equal(20, Game.Money);
		Assert.False(Game.Active("sprShtrafi"));
		bus.showShtraf(0);
		Game.Wait(16);
		Assert.Equal(0, Game.Money);
	}

	[Fact]
	public void EveryThirdDoorShowsTheInterstitial()
	{
		// The interstitial appears on the third door click and not on the first two, so shows goes
		// from 0 to 1.
		BusController bus = LoadBus(0);
		Game.Wait(0.02f);
		bus.OpenBusDoor_Click();
		bus.OpenBusDoor_Click();
		Assert.Equal(0, bus.admobInterst.shows);
		bus.OpenBusDoor_Click();
		Assert.Equal(1, bus.admobInterst.shows);
	}

	[Fact]
	public void OnlyAFinishedVideoGivesTheBonusAndTheGamePausesMeanwhile()
	{
		// Advertisement.ready picks the result the ad reports. A finished gasoline video sets
		// clickingToWatch, shows the full-tank sprite, and pauses the game (timeScale 0 with the
		// pause window) until resume is clicked. A failed repair video sets neither its flag nor
		// its sprite.
		BusController bus = LoadBus(100);
		Game.Wait(0.02f);
		Advertisement.ready = ShowResult.Finished;
		bus.GasolinePlusWatchVideo_Click();
		Assert.True(bus.clickingToWatch && Game.Active("sprGiveFullBak"));
		Assert.Equal(0, Time.timeScale);
		Assert.True(Game.Active("pauseWindow"));
		Game.Find("NGameMenu").SendMessage("OnResumeButton_Click");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Game.Active("pauseWindow"));

		Advertisement.ready = ShowResult.Failed;
		bus.RemontPlusWatchVideo_Click();
		Assert.False(bus.clickingToWatch1 || Game.Active("sprFullRemont"));

		// The salary video pays only once GoogleMobileAd.IsRewardedVideoReady is true: the first
		// click leaves 100, and the second brings it to 350, a bonus of 250.
		bus.ZpPlusWatchVideo_Click();
		Game.Wait(0.02f);
		Assert.Equal(100, Game.Money);
		GoogleMobileAd.IsRewardedVideoReady = true;
		bus.ZpPlusWatchVideo_Click();
		Game.Wait(0.02f);
		Assert.Equal(350, Game.Money);

		// Leaving for the garage from the pause menu restores timeScale 1 before scene 2 is
		// loaded.
		Game.Find("NGameMenu").SendMessage("OnGarageButton_Click");
		Assert.Equal(1, Time.timeScale);
		Game.Wait(0.02f);
		Assert.Contains("the game loads scene 2", Game.Log.ToString());
	}

	[Fact]
	public void TheLeavingPassengerWalksItsWayIdlesAndDiesOnceWhenHit()
	{
		// After 20 seconds the leaving passenger stands within 1 unit of (26,0,9), idling with
		// typeIdle between 1 and 3, and it no longer moves.
		LoadBus(0);
		Game.Wait(20);
		GameObject pass = Game.Find("BusExitPassengerAI");
		Assert.True(Vector3.Distance(pass.transform.position, new Vector3(26, 0, 9)) <= 1);
		Assert.InRange(pass.GetComponent<Animator>().GetInteger("typeIdle"), 1, 3);
		Vector3 idle = pass.transform.position;
		Game.Wait(0.02f);
		Assert.Equal(idle, pass.transform.position);

		// Putting the bus on the passenger sets Death, disables its CharacterController and plays
		// a sound. The test then clears Death by hand and drives the bus away and back; Death
		// stays false, so a second hit does nothing.
		Game.Find("BusAI").transform.position = pass.transform.position;
		Game.Wait(0.04f);
		Assert.True(pass.GetComponent<Animator>().GetBool("Death"));
		Assert.False(pass.GetComponent<CharacterController>().enabled);
		Assert.True(Game.Get<AudioSource>("SoundPlayer").isPlaying);
		pass.GetComponent<Animator>().SetBool("Death", false);
		Game.Find("BusAI").transform.position = Vector3.zero;
		Game.Wait(0.04f);
		Game.Find("BusAI").transform.position = pass.transform.position;
		Game.Wait(0.04f);
		Assert.False(pass.GetComponent<Animator>().GetBool("Death"));
	}

	[Fact]
	public void TheMinimapPlacesTheArrowPerLocationTogglesAndPulsesTheStations()
	{
		// The arrow and target positions are checked for the starting location. With typeLocation
		// 1, the bus position maps to other coordinates on the map and the arrow turns to 90
		// degrees.
		BusController bus = LoadBus(0);
		Game.Wait(0.04f);
		Transform arrow = Game.Find("arrowTform").transform;
		Assert.Equal(213.42f, arrow.localPosition.x, 2);
		Assert.Equal(-171.83f, arrow.localPosition.y, 2);
		Assert.Equal(-192.96f, Game.Find("targetTform").transform.localPosition.y, 2);
		bus.mapContr.typeLocation = 1;
		Game.Find("BusAI").transform.position = new Vector3(-6, 0, 9);
		Game.Wait(0.02f);
		Assert.Equal(1.7f, arrow.localPosition.x, 3);
		Assert.Equal(1.2f, arrow.localPosition.y, 3);
		Assert.Equal(90, arrow.eulerAngles.z, 2);

		// Each press of the map button toggles the big map.
		Game.Find("MapController").SendMessage("OnButMap_Press");
		Assert.True(Game.Active("sprBigMap"));
		Game.Find("MapController").SendMessage("OnButMap_Press");
		Assert.False(Game.Active("sprBigMap"));

		// ActiveBigMapWhenGasOff(0) opens the big map and pulses only the first AZSs entry. A
		// pulse is counted each time its scale rises through 2, which gives 9 over 800 frames of
		// 0.02 seconds (16 seconds). The second AZSs entry and the first STOs entry stay at scale
		// 1.
		bus.mapContr.ActiveBigMapWhenGasOff(0);
		Assert.True(Game.Active("sprBigMap"));
		int pulses = 0;
		float last = 0;
		for (int i = 0; i < 800; i++)
		{
			Game.Wait(0.02f);
			float scale = bus.mapContr.AZSs[0].localScale.x;
			if (last < 2 && scale >= 2)
				pulses++;
			last = scale;
		}
		Assert.Equal(9, pulses);
		Assert.Equal(Vector3.one, bus.mapContr.AZSs[1].localScale);
		Assert.Equal(Vector3.one, bus.mapContr.STOs[0].localScale);
	}
}
