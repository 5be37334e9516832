/*
 * Checks the tram scene: fines for a red light and for collisions, the crash zone that ends the
 * game, the bell's protection, speed signs, passengers boarding a standing tram, and the orbit
 * camera. LoadTram sets the money, 1000 by default, and loads scene 5. Place moves the tram to a z
 * position on the track and waits two frames so its triggers react.
 */
using UnityEngine;
using Xunit;

public class TramTests
{
	static TramMove LoadTram(int money = 1000)
	{
		Game.Reset();
		PlayerPrefs.SetInt("SMoney", money);
		Host.Load(5);
		Game.Wait(0.02f);
		return Game.Get<TramMove>();
	}

	static void Place(TramMove tram, float z)
	{
		tram.transform.position = new Vector3(0, 0, z);
		Game.Wait(0.04f);
	}

	[Fact]
	public void ARedLightACollisionAndACrashInTheZoneAreChargedAndTheGameIsLost()
	{
		TramMove tram = LoadTram();
		// At 60 the tram runs the red light (-100$) and then has a collision (-150$). It passes a
		// 40 sign and, still too fast, crashes in the zone between z 250 and 350, ending at speed
		// 0 with the lost window and the money at 1000 - 150 - 200. SetSpeed after the loss leaves
		// the speed at 0.
		Game.Find("TramMove").SendMessage("SetSpeed", "60");
		Game.Wait(6);
		Assert.Equal("Red-light running:", Game.Text("labTypeShtraf"));
		Assert.Equal("-100$", Game.Text("labShtrafValue"));
		Game.Wait(3);
		Assert.Equal("-150$", Game.Text("labShtrafValue"));
		Game.Wait(3);
		Assert.Equal(40, tram.GetComponent<PenaltyController>().maxAllowedSpeed);
		Game.Wait(9);
		Assert.Equal(0, tram.KMH);
		Assert.InRange(tram.transform.position.z, 250, 350);
		Assert.True(Game.Active("lostWindow"));
		Assert.Equal(1000 - 150 - 200, Game.Money);
		Game.Find("TramMove").SendMessage("SetSpeed", "60");
		Assert.Equal(0, tram.KMH);
	}

	[Theory]
	[InlineData(false, 0)]
	[InlineData(true, 60)]
	public void LeavingTheCrashZoneCancelsTheCrash(bool leave, float speedAfter)
	{
		TramMove tram = LoadTram();
		// Entering the zone at 60 with a limit of 40 starts a crash. Leaving for z 500 within two
		// frames cancels it, and the tram keeps its speed of 60.
		tram.GetComponent<PenaltyController>().maxAllowedSpeed = 40;
		tram.SetSpeed(60);
		Place(tram, 300);
		if (leave)
			Place(tram, 500);
		Game.Wait(5);
		Assert.Equal(speedAfter, tram.KMH);
		Assert.Equal(!leave, Game.Active("lostWindow"));
	}

	[Fact]
	public void TheBellProtectsFromCollisionFinesForThreeSeconds()
	{
		TramMove tram = LoadTram();
		Place(tram, 125);
		// Both handler spellings are sent, and the bell sound plays. For three seconds the
		// collision at z 145 gives no fine; after that the same move charges -150$.
		Game.Find("TramMove").SendMessage("Zvonok_Click");
		Game.Find("TramMove").SendMessage("zvonok_Click");
		Assert.True(Game.Get<AudioSource>("Zvonok Sound AudioSource").isPlaying);
		Place(tram, 145);
		Assert.False(Game.Active("sprShtrafi"));
		Place(tram, 125);
		Game.Wait(3);
		Place(tram, 145);
		Assert.True(Game.Active("sprShtrafi"));
		Assert.Equal("-150$", Game.Text("labShtrafValue"));
	}

	[Fact]
	public void ASpeedSignSetsTheLimitAndAnyOtherSignResetsIt()
	{
		TramMove tram = LoadTram();
		// The sign at z 200 sets the limit to 40, and the sign at z 400, a different kind, resets
		// it to 110.
		Place(tram, 200);
		Assert.Equal(40, tram.GetComponent<PenaltyController>().maxAllowedSpeed);
		Place(tram, 400);
		Assert.Equal(110, tram.GetComponent<PenaltyController>().maxAllowedSpeed);
	}

	[Fact]
	public void AtAStandingTramTheWaitingPassengersBoardAndPay()
	{
		TramMove tram = LoadTram();
		// Passing at 60 leaves the waiting passenger standing, but stopped at z 60 it heads for
		// one of the tram's vhodi. The loop records each new target name until the passenger is
		// destroyed or 1000 frames pass, and the last two names must be secondP and secondP2.
		// Eight seconds later the count shows 3 and the money is 1045.
		tram.SetSpeed(60);
		Place(tram, 50);
		Assert.False(Game.Get<BusPassengerAI>().goToDoor);
		tram.SetSpeed(0);
		Place(tram, 60);
		BusPassengerAI first = Game.Get<BusPassengerAI>();
		Assert.True(first.goToDoor);
		Assert.Contains(first.cur_target, tram.GetComponent<TramAI>().vhodi);
		string route = first.cur_target.gameObject.name;
		for (int i = 0; i < 1000 && first; i++)
		{
			if (!route.EndsWith(first.cur_target.gameObject.name))
				route += " " + first.cur_target.gameObject.name;
			Game.Wait(0.02f);
		}
		Assert.EndsWith(" secondP secondP2", route);
		Game.Wait(8);
		Assert.Null(Game.Find("BusPassengerAI"));
		Assert.Equal("3", Game.Text("labPerevezValue"));
		Assert.Equal(1045, Game.Money);
	}

	[Fact]
	public void TheCameraOrbitsOnADragZoomsWithinLimitsAndCyclesItsViews()
	{
		LoadTram();
		MouseOrbit orbit = Game.Get<MouseOrbit>();
		Transform cam = orbit.transform;
		// A one-finger drag of 10 pixels turns the camera to 16 degrees of yaw and 10 of pitch;
		// the same drag at x 1000 leaves the yaw at 16.
		Input.touches = new[] { new Touch { phase = TouchPhase.Moved, position = new Vector2(100, 100), deltaPosition = new Vector2(10, 0) } };
		Game.Wait(0.04f);
		Assert.Equal(16, cam.eulerAngles.y, 1);
		Assert.Equal(10, cam.eulerAngles.x, 1);
		Input.touches[0].position = new Vector2(1000, 100);
		Game.Wait(0.04f);
		Assert.Equal(16, cam.eulerAngles.y, 1);

		// Two fingers spreading 10 pixels a frame for three frames zoom in, and the distance stops
		// at 2.
		Touch left = new Touch { phase = TouchPhase.Moved, position = new Vector2(300, 300), deltaPosition = new Vector2(-5, 0) };
		Touch right = new Touch { phase = TouchPhase.Moved, position = new Vector2(500, 300), deltaPosition = new Vector2(5, 0) };
		for (int i = 0; i < 3; i++)
		{
			left.position.x -= 5;
			right.position.x += 5;
			Input.touches = new[] { left, right };
			Game.Wait(0.02f);
		}
		Input.touches = new Touch[0];
		Game.Wait(0.02f);
		Assert.Equal(2, orbit.distance);

		// The camera button cycles the views. The first press puts the camera at pivotInsdie and
		// hides vodilaBoris, and the next moves it to pivotInside2 and shows vodilaBoris again.
		Game.Find("MouseOrbit").SendMessage("ButtonCam_Click");
		Assert.Equal(Game.Find("pivotInsdie").transform.position, cam.position);
		Game.Wait(0.02f);
		Assert.False(Game.Active("vodilaBoris"));
		Game.Find("MouseOrbit").SendMessage("ButtonCam_Click");
		Game.Wait(0.02f);
		Assert.Equal(Game.Find("pivotInside2").transform.position, cam.position);
		Assert.True(Game.Active("vodilaBoris"));
	}
}
