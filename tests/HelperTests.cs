/*
 * Checks small shared helpers: button press scaling, trailers leaving the car, the money label in
 * its garage and level formats, the blinking message, the menu's aspect switch, natural sort
 * order, and the flat vector helpers. The scene tests load with money 12345 so the two label
 * formats, "12345 $" in the garage and "12,345" in scene 4, can be told apart.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HelperTests
{
	[Fact]
	public void ButtonsScaleOnPressTrailersLeaveTheCarAndMoneyShowsWithDollarInTheGarage()
	{
		Game.Reset();
		PlayerPrefs.SetInt("SMoney", 12345);
		Host.Load(2);
		Game.Wait(0.04f);
		Transform button = Game.Find("butPlay").transform;
		// OnPress scales the button to 0.9 on x and y, and OnRelease returns it to 1.
		button.gameObject.SendMessage("OnPress");
		Assert.Equal(new Vector3(0.9f, 0.9f, 1), button.localScale);
		button.gameObject.SendMessage("OnRelease");
		Assert.Equal(Vector3.one, button.localScale);

		// Once a new car is created, the trailer has no parent.
		Game.Find("GarazhCarsControl").SendMessage("CreateNextCar", "1");
		Assert.Null(Game.Find("pricep").transform.parent);

		Assert.Equal("12345 $", Game.Text("labMoney"));
		// PlusLocalMoney changes only the label (12345 + 5 = 12350); UpdateFromPrefs puts the
		// stored sum back.
		MoneyLabelControl.Instance.PlusLocalMoney(5);
		Game.Wait(0.02f);
		Assert.Equal("12350 $", Game.Text("labMoney"));
		MoneyLabelControl.Instance.UpdateFromPrefs();
		Game.Wait(0.02f);
		Assert.Equal("12345 $", Game.Text("labMoney"));

		// Counts changes of the plus-money label's enabled flag over 50 frames of 0.02 seconds; it
		// must switch exactly three times.
		int switches = 0;
		bool shown = Game.Get<UILabel>("labPlusMoney").enabled;
		for (int i = 0; i < 50; i++)
		{
			Game.Wait(0.02f);
			switches += Game.Get<UILabel>("labPlusMoney").enabled != shown ? 1 : 0;
			shown = Game.Get<UILabel>("labPlusMoney").enabled;
		}
		Assert.Equal(3, switches);
	}

	[Fact]
	public void TheMessageBlinksFiveTimesAndHidesAndLevelMoneyHasNoDollar()
	{
		Game.Reset();
		PlayerPrefs.SetInt("SMoney", 12345);
		Host.Load(4);
		Game.Wait(0.02f);
		Assert.Equal("12,345", Game.Text("labMoney"));
		Assert.Equal("Select taxi orders in the left window", Game.Text("labMessage"));
		// A hiding is counted each time the message goes from active to inactive. Over 12 seconds
		// this happens five times, and after that the message sprite is disabled.
		int hidings = 0;
		for (int i = 0; i < 600; i++)
		{
			bool was = Game.Active("labMessage");
			Game.Wait(0.02f);
			hidings += was && !Game.Active("labMessage") ? 1 : 0;
		}
		Assert.Equal(5, hidings);
		Assert.False(Game.Get<UISprite>("WinMessagControl").enabled);
	}

	[Fact]
	public void TheMenuKeepsItsAspectOnlyInLandscape()
	{
		Game.Load(1);
		Game.Wait(0.02f);
		// At the starting width the aspect is kept from the height; after one frame at width 600
		// it becomes Free. The width is set back to 1280 without running a frame, so the assertion
		// sees the result for width 600.
		UIWidget widget = Game.Get<UIWidget>("targetWidget");
		Assert.Equal(UIWidget.AspectRatioSource.BasedOnHeight, widget.keepAspectRatio);
		Screen.width = 600;
		Game.Wait(0.02f);
		Screen.width = 1280;
		Assert.Equal(UIWidget.AspectRatioSource.Free, widget.keepAspectRatio);
	}

	[Fact]
	public void NaturalOrderPutsA2BeforeA10BothWays()
	{
		// Runs of digits compare as numbers, so a2 comes before a10; passing false reverses the
		// whole order.
		List<string> names = new List<string> { "a10", "b1", "a2", "a1" };
		names.Sort(new NaturalSortComparer<string>());
		Assert.Equal(new[] { "a1", "a2", "a10", "b1" }, names);
		names.Sort(new NaturalSortComparer<string>(false));
		Assert.Equal(new[] { "b1", "a10", "a2", "a1" }, names);
	}

	[Fact]
	public void PlaneAngleAndDistanceIgnoreHeightAndClampedShortens()
	{
		// PlaneAngle and PlaneDistance drop the y part, so (1,5,0) and (0,-3,1) are 90 degrees
		// apart and (3,9,4) is 5 from the origin. Clamped shortens (3,0,4), which has length 5, to
		// 2.5, and a negative limit leaves it unchanged. Clamp does the same in place on a
		// variable.
		Assert.Equal(90, new Vector3(1, 5, 0).PlaneAngle(new Vector3(0, -3, 1)), 3);
		Assert.Equal(5, new Vector3(3, 9, 4).PlaneDistance(Vector3.zero), 5);
		Assert.Equal(2.5f, new Vector3(3, 0, 4).Clamped(2.5f).magnitude, 5);
		Assert.Equal(new Vector3(3, 0, 4), new Vector3(3, 0, 4).Clamped(-1));
		Vector3 clamped = new Vector3(3, 0, 4);
		clamped.Clamp(2.5f);
		Assert.Equal(2.5f, clamped.magnitude, 5);
	}
}
