// The scenes, built as their inspectors would have set them. Only what the jobs read is set by
// hand (arrays, numbers, positions, links between objects); Fill gives every other unset object
// field of the game's components a fresh object named after the field.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CustomRoadNavigation;
using UnityEngine;

public static partial class Host
{
	/// <summary>
	/// Host.Load picks a builder by index and prints the name at the same index of SceneNames, so
	/// the two arrays must keep the same order and length: index 3 builds Bus and prints bus.
	/// </summary>
	static readonly Action[] Builders = { Splash, Menu, Garage, Bus, Taxi, Tram, Roads };

	/// <summary>
	/// TipsControl and TranslateTips are both handed these two arrays, so an index means the same
	/// tip in each language; keep the Russian and English lists the same length and order.
	/// </summary>
	static readonly string[] TipsRu = { "Соблюдайте скоростной режим", "Останавливайтесь дверью к остановке", "Заправляйтесь на АЗС" };
	static readonly string[] TipsEn = { "Keep to the speed limit", "Stop with the door to the bus stop", "Refuel at the gas station" };

	static void Splash()
	{
		// PresentsWindow gets the GameObject, not the UITexture, which sits on its own object
		// named sprPresent.
		Add<PresentsWindow>().sprPresent = Add<UITexture>("sprPresent").gameObject;
	}

	static void Menu()
	{
		Add<NMenu>();
		Add<Localizator>();
		Add<ChangeTypeControl>();
		Add<TypeCarModeToggle>();
		// Built with the constructor, not Add, so UIScrollBar and VolumeMusic share one object;
		// Add gives each component a new object of its own.
		new GameObject("VolumeMusic", typeof(UIScrollBar), typeof(VolumeMusic));
		Add<SmartBasedOn>();
	}

	static void Garage()
	{
		Add<GameInfo>();
		ShopControl shop = Add<ShopControl>();
		shop.priceOpenMap2 = 300;
		shop.priceOpenMap3 = 600;
		shop.price1 = Add<UILabel>("price1").gameObject;
		shop.price2 = Add<UILabel>("price2").gameObject;
		shop.map1Tform = At("map1Tform", -200, 0, 0);
		shop.map2Tform = At("map2Tform", 0, 50, 0);
		shop.map3Tform = At("map3Tform", 200, 0, 0);
		shop.sprDay = At("sprDay", -50, -100, 0);
		shop.sprNight = At("sprNight", 50, -100, 0);
		shop.sprNeHvataet = Off(new GameObject("sprNeHvataet"));
		shop.objDayNightSelect = Off(new GameObject("objDayNightSelect"));
		Add<MoneyLabelControl>().withDollar = true;
		Add<TransletedNeHvataet>().labPlusMoney = new GameObject("labPlusMoney", typeof(UILabel), typeof(MigLabel)).GetComponent<UILabel>();

		GarazhCarsControl cars = Add<GarazhCarsControl>();
		cars.mainPath = "Cars/";
		cars.names = new[] { "bus1", "bus2" };
		// One podium per entry of names, in the same order: bus1 stands at x -10, bus2 at x 10.
		cars.posCars = new[] { At("podium1", -10, 0, 0), At("podium2", 10, 0, 0) };
		// Each name becomes a prefab at mainPath + name, for example Cars/bus2; Loop.Asset takes
		// the car and its children out of the scene, so they are neither stepped nor reached by
		// Fill, and the prefab's InitialisationParametrs keeps its bars null.
		foreach (string name in cars.names)
		{
			GameObject car = new GameObject(name, typeof(InitialisationParametrs));
			// Only bus2 gets a pricep child, 8 m behind it; it is made before Asset so it leaves
			// the scene along with the car.
			if (name == "bus2")
				Obj("pricep", 0, 0, -8, car.transform, typeof(pricepControl));
			Resources.registered[cars.mainPath + name] = Loop.Asset(car);
		}
		Add<AngarGraphicControl>().hightObjects = new[] { new GameObject("reflections"), new GameObject("shadows") };

		// Passing RectTransform makes it the object's transform; centred at 640,360 with size 1280
		// by 720, its rect from GetWorldCorners runs from 0,0 to 1280,720.
		GameObject swipe = Obj("Swipe", 640, 360, 0, null, typeof(RectTransform));
		((RectTransform)swipe.transform).sizeDelta = new Vector2(1280, 720);
		Add<RotatePodium>().mySwipe = swipe.AddComponent<Swipe>();

		Add<RewardControl>().resultWindow = Off(new GameObject("resultWindow"));
		Add<TranslateRewardWindowWords>();
		TipsControl tips = Add<TipsControl>();
		tips.rusPodskazki = TipsRu;
		tips.engPodskazki = TipsEn;
		TranslateTips translateTips = Add<TranslateTips>();
		translateTips.rusPodskazki = TipsRu;
		translateTips.engPodskazki = TipsEn;
		Add<ObuchenieContr>();
		Add<ButtonEventControl>("butPlay").pressedScale = new Vector3(0.9f, 0.9f, 1);
	}

	static void Bus()
	{
		GameInfo info = Add<GameInfo>();
		info.pricesPosadka = new[] { 20, 30 };
		info.zarplats = new[] { 500, 700 };
		info.needZayavokForZP = 3;
		Add<MoneyLabelControl>();
		LevelMenu();
		// The passenger prefab is kept out of the scene; SpawnerUnderBusStop picks from this array
		// by a random index, so only its copies walk about.
		Add<SpawnPatrulPeshehods>().charPrefabs = new[] { Loop.Asset(new GameObject("passenger", typeof(Animator))) };
		// SoundPlayer.PlaySound looks clips up by name, so this clip answers only to hit.
		new GameObject("SoundPlayer", typeof(AudioSource), typeof(SoundPlayer)).GetComponent<SoundPlayer>().clips = new[] { new AudioClip { name = "hit" } };

		GameObject bus = new GameObject("BusAI", typeof(RCC_CarControllerV3), typeof(Animation), typeof(CarPath));
		// A trigger box tagged Bus; Loop.Triggers pairs it with any enabled box it overlaps, the
		// stops' busStop boxes included once they are enabled.
		Box(bus, "Bus", 3, 3, 10, true);
		BusAI ai = bus.AddComponent<BusAI>();
		ai.spriteCircle = Off(new GameObject("spriteCircle"));
		ai.spriteFillAmontCircle = Add<UISprite>("spriteFillAmontCircle");
		ai.spriteFillAmontCircle.fillAmount = 0;
		// vhod is where SpawnerUnderBusStop walks boarding passengers: 1.5 m right of and 3 m
		// ahead of the bus centre, moving with the bus as its child.
		ai.vhod = At("vhod", 1.5f, 0, 3, bus.transform);
		ai.vihod = At("vihod", 1.5f, 0, -3, bus.transform);
		ai.vihod.localRotation = Quaternion.Euler(0, 90, 0);

		MapController map = Add<MapController>();
		map.playerTform = bus.transform;
		map.AZSs = new[] { At("AZS1", 50, 20, 0), At("AZS2", 80, -40, 0) };
		map.STOs = new[] { At("STO1", -60, 10, 0) };

		BusController bc = Add<BusController>();
		bc.uisprShtrafi = Transparent("uisprShtrafi");
		bc.carPathControl = bus.GetComponent<CarPath>();
		bc.mapContr = map;
		// marsrut1 runs toward -z with stops at z -100, -200 and -300; marsrut2 runs toward +z
		// with stops at 100, 200 and 300.
		bc.marsrut1 = Stops("marsrut1", -1);
		bc.marsrut2 = Stops("marsrut2", 1);
		bc.redArrows = new GameObject("redArrows", typeof(UITexture), typeof(MigTexture));
		bc.butOpenDoor = Off(new GameObject("butOpenDoor"));
		bc.sprPlusZP = Off(new GameObject("sprPlusZP"));
		bc.sprGiveFullBak = Off(new GameObject("sprGiveFullBak"));
		bc.sprFullRemont = Off(new GameObject("sprFullRemont"));

		GameObject leaving = Obj("BusExitPassengerAI", 20, 0, 0, null, typeof(Animator), typeof(CharacterController));
		leaving.GetComponent<CharacterController>().size = new Vector3(0.5f, 2, 0.5f);
		BusExitPassengerAI exit = leaving.AddComponent<BusExitPassengerAI>();
		exit.goToDoor = true;
		// Five points, each 3 m on from the last, the first 3 m from where the passenger stands at
		// 20,0,0.
		exit.wayPoints = new[] { At("wayPoint1", 20, 0, 3), At("wayPoint2", 20, 0, 6), At("wayPoint3", 23, 0, 6), At("wayPoint4", 26, 0, 6), At("wayPoint5", 26, 0, 9) };
	}

	/// <summary>Three stops along the road, 100 m apart; the stop's trigger covers the road, and
	/// checkBS and the waiting passengers are on its right.</summary>
	static Transform[] Stops(string route, int direction)
	{
		Transform[] stops = new Transform[3];
		for (int i = 0; i < stops.Length; i++)
		{
			// Stop i sits at z = direction * 100 * (i + 1); direction 1 gives 100, 200 and 300.
			GameObject stop = Obj(route + "_" + i, 0, 0, direction * 100 * (i + 1));
			// The busStop trigger starts disabled; BusStopPasControl.ActivePassengers turns it on
			// for the current stop and DisableTagCollider turns it off again.
			Box(stop, "busStop", 8, 4, 14, true).enabled = false;
			// checkBS is a solid box, not a trigger, 6 m to the stop's right.
			Box(Obj("checkBS", 6, 0, 0, stop.transform), "checkBS", 1, 3, 10, false);
			// BusStopPasControl.Awake finds the spawner through a child named busPcgr, so this
			// name must stay; the spawned passengers stand at x 7, 8 and 9 from the stop.
			Obj("busPcgr", 7, 0, 0, stop.transform, typeof(SpawnerUnderBusStop));
			// Added after the children, though its Awake only runs at Loop.Begin, when both
			// children exist in any case.
			stops[i] = stop.AddComponent<BusStopPasControl>().transform;
		}
		return stops;
	}

	static void Taxi()
	{
		GameObject taxi = new GameObject("player", typeof(RCC_CarControllerV3), typeof(CarPath));
		Box(taxi, "Player", 2, 2, 4, false);
		GameInfo info = Add<GameInfo>();
		info.pricesPosadka = new[] { 50 };
		info.koef_KM = 1;
		info.pricesForKm = new[] { 20 };
		info.koefForNight = 1.5f;
		info.zarplats = new[] { 300 };
		info.needZayavokForZP = 2;
		Add<MoneyLabelControl>();
		LevelMenu();
		new GameObject("WinMessagControl", typeof(UISprite), typeof(WinMessagControl));
		MapController map = Add<MapController>();
		map.playerTform = taxi.transform;

		TaxiController tc = Add<TaxiController>();
		tc.player = taxi.transform;
		tc.uisprShtrafi = Transparent("uisprShtrafi");
		tc.carPathControl = taxi.GetComponent<CarPath>();
		tc.mapContr = map;
		// Loop.Asset keeps both prefabs out of the scene, so they are neither stepped nor filled.
		tc.passengerPrefab = Loop.Asset(new GameObject("passenger", typeof(PassengersControl)));
		tc.finishPointPrefab = Loop.Asset(new GameObject("finishPoint"));
		// Bands of <200, 200-450 and 450-700 m; the farthest band is left empty.
		tc.spawnPassangPoints = new[] { At("spawnPassangPoint1", 0, 0, 100), At("spawnPassangPoint2", 300, 0, 0), At("spawnPassangPoint3", 0, 0, -500) };
		tc.spawnFinishPoints = new[] { At("spawnFinishPoint1", 0, 0, 1100), At("spawnFinishPoint2", 300, 0, 1000) };
		// Each finish point gets a child named targetPass, 3 m along its x.
		foreach (Transform finish in tc.spawnFinishPoints)
			At("targetPass", 3, 0, 0, finish);
		tc.sprPlusZP = Off(new GameObject("sprPlusZP"));
	}

	static void Tram()
	{
		// StationControl indexes this array by the ChoosenBus pref, so with one price ChoosenBus
		// must be 0; each boarding then adds 15 to SMoney.
		Add<GameInfo>().pricesPosadka = new[] { 15 };
		Add<MoneyLabelControl>();
		LevelMenu();
		GameObject tram = new GameObject("TramMove", typeof(TramMove), typeof(TramAI), typeof(ZvonokTram));
		Box(tram, "Player", 3, 3, 20, false);
		TramAI ai = tram.GetComponent<TramAI>();
		// Two doors on the tram's right, at z 4 and -4; Door adds the points inside each.
		ai.vhodi = new[] { Door(tram, "door1", 4), Door(tram, "door2", -4) };
		PenaltyController penalties = tram.AddComponent<PenaltyController>();
		penalties.tramMove = tram.GetComponent<TramMove>();
		penalties.uisprShtrafi = Transparent("uisprShtrafi");
		penalties.penalty1 = 100;
		penalties.penalty2 = 150;
		penalties.penalty3 = 200;

		StationControl station = Add<StationControl>();
		// StationControl and PenaltyController both read this same TramMove.
		station.tram = penalties.tramMove;
		// The tram starts at the origin facing +z; StationControl boards a passenger only while
		// KMH is 0 and the passenger is within 20 m, so stopping at z 45 puts all three in range
		// (about 13.9, 16.2 and 17.7 m).
		station.passengers = new[] { Waiting(5, 58), Waiting(6, 60), Waiting(5, 62) };

		// Trigger boxes along the tram's +z path; speed40 and speedEnd share the tag TagPenalty,
		// so the tag alone does not tell them apart.
		Box(Obj("RedBrake", 0, 0, 100), "RedBrake", 6, 4, 1, true);
		Box(Obj("AI", 0, 0, 150), "AI", 2, 2, 4, true);
		Box(Obj("speed40", 0, 0, 200), "TagPenalty", 6, 4, 1, true);
		Box(Obj("CrashZone", 0, 0, 300), "CrashZone", 6, 4, 80, true);
		Box(Obj("speedEnd", 0, 0, 400), "TagPenalty", 6, 4, 1, true);

		MouseOrbit orbit = Obj("MouseOrbit", 0, 5, -10, null, typeof(MouseOrbit)).GetComponent<MouseOrbit>();
		orbit.target = tram.transform;
		orbit.pivotInsdie = At("pivotInsdie", 0, 2, 6, tram.transform);
		orbit.pivotInside2 = At("pivotInside2", 0, 2, 9, tram.transform);
	}

	/// <summary>A door on the tram's right, with secondP inside it and secondP2 at the middle.</summary>
	static Transform Door(GameObject tram, string name, float z)
	{
		// The door sits 1.5 m to the tram's right at its z.
		Transform door = At(name, 1.5f, 0, z, tram.transform);
		// secondP is 1.5 m inward from the door, on the tram's centre line.
		At("secondP", -1.5f, 0, 0, door);
		// secondP2 undoes the door's z, which puts it at the tram's middle: for door2 at z -4 it
		// is at local z 4 of the door, tram-local 0,0,0.
		At("secondP2", -1.5f, 0, -z, door);
		return door;
	}

	static BusPassengerAI Waiting(float x, float z)
	{
		GameObject pass = Obj("BusPassengerAI", x, 0, z, null, typeof(Animator), typeof(CharacterController));
		pass.GetComponent<CharacterController>().size = new Vector3(0.5f, 2, 0.5f);
		return pass.AddComponent<BusPassengerAI>();
	}

	static void Roads()
	{
		// Links are one-way: A, B, C, D form one route and A, E, D a shorter one (120 m against
		// 240 m); D links back to A.
		WayPoint a = Point("A", -60, -60), b = Point("B", 0, -60), c = Point("C", 0, 60), d = Point("D", -60, 60), e = Point("E", -60, 0);
		// F has no links either way, and wpAuto is put at F's position.
		Point("F", 100, 100);
		Link(a, b);
		Link(b, c);
		Link(c, d);
		Link(a, e);
		Link(e, d);
		Link(d, a);
		Add<TestPathFinding>();
		Obj("wpAuto", 100, 0, 100, null, typeof(wpAuto));
	}

	static WayPoint Point(string name, float x, float z)
	{
		WayPoint point = Obj(name, x, 0, z, null, typeof(WayPoint)).GetComponent<WayPoint>();
		// The list must be made here, since Fill only fills engine object fields and would leave a
		// null list.
		point.links = new List<Edge>();
		return point;
	}

	static void Link(WayPoint from, WayPoint to)
	{
		from.links.Add(new Edge { to = to, linesCount = 2, lineWidth = 2.4f, centerLinesOffset = 0.2f, fromWPCenterOffset = 0.2f, toWPCenterOffset = 0.2f });
	}

	static void LevelMenu()
	{
		NGameMenu menu = Add<NGameMenu>();
		menu.pauseWindow = Off(new GameObject("pauseWindow"));
		menu.lostWindow = Off(new GameObject("lostWindow"));
	}

	static T Add<T>(string name = null) where T : Component
	{
		return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
	}

	static GameObject Obj(string name, float x, float y, float z, Transform parent = null, params Type[] types)
	{
		// The types go to the GameObject constructor, which takes a Transform subtype, if given,
		// as the transform.
		GameObject go = new GameObject(name, types);
		// The parent is set before localPosition so that x, y and z end up relative to the parent;
		// the parent setter keeps world position, which the next line then replaces.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static Transform At(string name, float x, float y, float z, Transform parent = null)
	{
		return Obj(name, x, y, z, parent).transform;
	}

	static Collider Box(GameObject go, string tag, float x, float y, float z, bool trigger)
	{
		go.tag = tag;
		// The builders use the returned collider to disable a stop's box before the scene starts.
		Collider box = go.AddComponent<Collider>();
		box.size = new Vector3(x, y, z);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>A fine's sprite: clear until the fine fades it in.</summary>
	static UISprite Transparent(string name)
	{
		UISprite sprite = Add<UISprite>(name);
		sprite.alpha = 0;
		return sprite;
	}

	static GameObject Off(GameObject go)
	{
		// Called while the scene is built, when Loop.Sync does nothing; after Begin, behaviours on
		// or under an inactive object are not awoken until it is activated.
		go.SetActive(false);
		return go;
	}

	/// <summary>Gives each unset public object field of the game's components a fresh object of
	/// its type, named after the field, as a scene would hold one.</summary>
	static void Fill()
	{
		// Runs after a builder and before Loop.Begin, so every Awake already sees the filled
		// fields; the queue starts from a snapshot of the scene's components.
		Queue<Component> todo = new Queue<Component>(Loop.Objects.ToArray().SelectMany(g => g.GetComponents<Component>()));
		while (todo.Count > 0)
		{
			Component c = todo.Dequeue();
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				Type t = f.FieldType;
				// Only fields declared by the game's own assembly, still null and of an engine
				// object type are filled; a field a builder set, such as shop.price1, is left
				// alone.
				if (f.DeclaringType.Assembly != typeof(GameInfo).Assembly || f.GetValue(c) != null || !typeof(UnityEngine.Object).IsAssignableFrom(t))
					continue;
				// An AudioClip gets no GameObject, only the field's name.
				if (t == typeof(AudioClip))
				{
					f.SetValue(c, new AudioClip { name = f.Name });
					continue;
				}
				// Named after the field: StationControl's unset labPerevezValue becomes an object
				// named labPerevezValue holding a new UILabel.
				GameObject go = new GameObject(f.Name);
				if (t == typeof(GameObject))
					f.SetValue(c, go);
				else if (t == typeof(Transform))
					f.SetValue(c, go.transform);
				else
				{
					Component made = go.AddComponent(t);
					f.SetValue(c, made);
					// Queued so the new component's own unset fields are filled the same way, to
					// any depth.
					todo.Enqueue(made);
				}
			}
		}
	}
}
