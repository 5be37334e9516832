/*
 * Shared test harness. Reset puts every global the game reads back to a known start, and the
 * helpers find scene objects by name through Host and advance time through Loop. Tests run one at
 * a time because all of this state is static. Console output goes to Log, where tests look for the
 * lines the game writes, such as scene loads.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test from a fresh game: empty prefs, no ads, English, invariant number
/// formats, a seeded random, and the scene the host builds.</summary>
public static class Game
{
	/// <summary>
	/// A new writer is made on each Reset, so a test sees only the output written since its own
	/// reset.
	/// </summary>
	public static StringWriter Log;

	public static void Load(int scene, SystemLanguage language = SystemLanguage.English)
	{
		Reset(language);
		Host.Load(scene);
	}

	public static void Reset(SystemLanguage language = SystemLanguage.English)
	{
		// The invariant culture fixes number formats such as "50.0%" and "12,345". Seeding Random
		// makes random choices the same on every run. The null and false values leave no ad ready.
		System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
		PlayerPrefs.DeleteAll();
		Application.systemLanguage = language;
		Time.timeScale = 1;
		UnityEngine.Random.InitState(1);
		Advertisement.ready = null;
		GoogleMobileAd.IsRewardedVideoReady = false;
		Input.touches = new Touch[0];
		Input.axes.Clear();
		Log = new StringWriter();
		Console.SetOut(Log);
	}

	public static void Wait(float seconds) { Loop.Run(seconds); }

	public static GameObject Find(string name) { return Host.Find(name); }

	/// <summary>
	/// With no name given, the object is looked up by the component's type name, as in
	/// Get&lt;BusController&gt;().
	/// </summary>
	public static T Get<T>(string name = null) where T : Component { return Host.Find(name ?? typeof(T).Name).GetComponent<T>(); }

	public static string Text(string name) { return Get<UILabel>(name).text; }

	/// <summary>
	/// This uses activeInHierarchy, so an object under an inactive parent counts as hidden.
	/// </summary>
	public static bool Active(string name) { return Host.Find(name).activeInHierarchy; }

	public static int Money { get { return PlayerPrefs.GetInt("SMoney"); } }
}
