/*
 * Checks the taxi scene: order bands and fares, taking and cancelling an order, picking up the
 * passenger and paying on arrival, and the salary counter. LoadTaxi writes the day or night flag,
 * the money and the CheckZP counter before loading scene 4, then waits 0.4 seconds for the order
 * list to fill. Fare strips the label text around the number so fares can be compared as floats.
 */
using UnityEngine;
using Xunit;

public class TaxiTests
{
	static TaxiController LoadTaxi(int day, int money = 0, int salaryCounter = 0)
	{
		Game.Reset();
		PlayerPrefs.SetInt("ItsDay", day);
		PlayerPrefs.SetInt("SMoney", money);
		PlayerPrefs.SetInt("CheckZP", salaryCounter);
		Host.Load(4);
		Game.Wait(0.4f);
		return Game.Get<TaxiController>();
	}

	static float Fare(string label) { return float.Parse(label.Replace(" to work for ", "").Replace(" $", "")); }

	[Fact]
	public void OrdersComeInDistanceBandsWithFaresAndAnEmptyBandHidesItsRow()
	{
		TaxiController taxi = LoadTaxi(0);
		// From the start position, orders are listed at 100, 300 and 500 m and the fourth row is
		// hidden. By day the first fare is between 68 and 70.
		Assert.Equal("100m.", Game.Text("labChoose1"));
		Assert.Equal("300m.", Game.Text("labChoose2"));
		Assert.Equal("500m.", Game.Text("labChoose3"));
		Assert.False(Game.Active("labChoose4"));
		float day = Fare(Game.Text("labDoZyav1"));
		Assert.InRange(day, 68, 70);

		// Choosing order 3 moves the tick to that row, and taking the job sets FindPassenger with
		// 500 m to go.
		Game.Find("TaxiController").SendMessage("ButtonChoose3_Click");
		Assert.True(Game.Active("galka3") && !Game.Active("galka1"));
		Game.Find("TaxiController").SendMessage("GetWork_Click");
		Game.Wait(0.04f);
		Assert.Equal(TaxiController.WorkState.FindPassenger, taxi.wstate);
		Assert.True(Game.Active("infoWindow") && !Game.Active("chooseWindow"));
		Assert.Equal("To passenger: 500 m", Game.Text("labDistForPasseng"));
		GameObject passenger = taxi.arrowTarget.gameObject;

		// After a cancel, driving to within 5 of the passenger removes it and leaves the state at
		// Disable.
		Game.Find("TaxiController").SendMessage("CanselZakaz_Click");
		Game.Wait(0.04f);
		Assert.True(Game.Active("chooseWindow"));
		Game.Find("player").transform.position = passenger.transform.position + new Vector3(0, 0, 5);
		Game.Wait(5);
		Assert.False(passenger);
		Assert.Equal(TaxiController.WorkState.Disable, taxi.wstate);

		// At night (ItsDay 1) the first fare is about one and a half times the day fare, to within
		// 1.
		LoadTaxi(1);
		Assert.InRange(Fare(Game.Text("labDoZyav1")), day * 1.5f - 1, day * 1.5f + 1);
	}

	[Fact]
	public void TheListFollowsTheTaxiAndHidesEveryEmptySlot()
	{
		LoadTaxi(0);
		// At z -320, after ten seconds, the list shows 180 m and a second distance starting with
		// 4, and it hides both empty slots.
		Game.Find("player").transform.position = new Vector3(0, 0, -320);
		Game.Wait(10);
		Assert.Equal("180m.", Game.Text("labChoose1"));
		Assert.StartsWith("4", Game.Text("labChoose2"));
		Assert.False(Game.Active("labChoose3") || Game.Active("labChoose4"));
	}

	[Fact]
	public void ThePassengerBoardsAndArrivingPaysTheFare()
	{
		TaxiController taxi = LoadTaxi(0, 1000);
		float fare = Fare(Game.Text("labDoZyav1"));
		Game.Find("TaxiController").SendMessage("GetWork_Click");
		// Taking the job sends the arrow to the passenger at (0,0,100). Within 5 of it the
		// passenger boards and is removed, the state becomes DriveToFinish, and the meter shows 50
		// $ and 20$/km.
		Game.Wait(1);
		Assert.Equal(new Vector3(0, 0, 100), taxi.arrowTarget.position);
		Game.Find("player").transform.position = new Vector3(0, 0, 95);
		Game.Wait(4);
		Assert.Equal(TaxiController.WorkState.DriveToFinish, taxi.wstate);
		Assert.Null(Game.Find("passenger(Clone)"));
		Assert.True(Game.Active("schetchikWindow"));
		Assert.Equal("50 $", Game.Text("labTarif1Value"));
		Assert.Equal("20$/km", Game.Text("labTarif2Value"));
		GameObject finish = taxi.arrowTarget.gameObject;

		// Within 3 of the finish the trip ends. The state goes to Disable, the path line is
		// cleared, the finish object is destroyed, the fare is added to within 1, one interstitial
		// is shown, and CheckZP rises from 0 to 1 with no salary.
		Game.Find("player").transform.position = finish.transform.position + new Vector3(0, 0, -3);
		Game.Wait(0.1f);
		Assert.Equal(TaxiController.WorkState.Disable, taxi.wstate);
		Assert.Empty(taxi.carPathControl.linePositions);
		Assert.False(finish);
		Assert.InRange(Game.Money, 999 + fare, 1000 + fare);
		Assert.Equal(1, taxi.adInterstetial.shows);
		Assert.Equal(1, PlayerPrefs.GetInt("CheckZP"));
		Assert.False(Game.Active("sprPlusZP"));
	}

	[Fact]
	public void TheSalaryIsAddedWhenTheCounterReachesItsMark()
	{
		// With CheckZP at 2, one trip finished by direct calls, without driving, adds the 300
		// salary on top of the fare and sets the counter to 0.
		TaxiController taxi = LoadTaxi(0, 0, 2);
		taxi.GenerateFinishPoint();
		taxi.FinishTaxiWork();
		Assert.InRange(Game.Money, 300 + 68, 300 + 70);
		Assert.True(Game.Active("sprPlusZP"));
		Assert.Equal("300 $", Game.Text("labZpValue"));
		Assert.Equal(0, PlayerPrefs.GetInt("CheckZP"));
	}
}
