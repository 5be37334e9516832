// The host: stands in for the engine's player. It builds a scene as its inspector would have set
// it, starts it, steps it, and delivers what a player does from typed commands.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static partial class Host
{
	public static readonly string[] SceneNames = { "splash", "menu", "garage", "bus", "taxi", "tram", "roads" };

	static Host()
	{
		UnityEngine.Random.InitState(1);
		Loop.SceneLoader = index =>
		{
			Console.WriteLine("host: the game loads scene " + index);
			Load(index);
		};
	}

	/// <summary>Unloads the scene, builds the one of this index and starts it.</summary>
	public static void Load(int index)
	{
		Loop.Clear();
		if (index < 0 || index >= Builders.Length)
		{
			Console.WriteLine("host: scene " + index + " is not built yet");
			return;
		}
		Builders[index]();
		Fill();
		Loop.Begin();
		Console.WriteLine("host: scene " + index + " (" + SceneNames[index] + ") started");
	}

	public static GameObject Find(string name)
	{
		return Loop.Objects.FirstOrDefault(g => g.name == name);
	}

	public static string Show(GameObject go)
	{
		string s = go.name + ": " + (go.activeInHierarchy ? "active" : "inactive") + " at " + go.transform.position;
		UILabel label = go.GetComponent<UILabel>();
		UIProgressBar bar = go.GetComponent<UIProgressBar>();
		UIWidget widget = go.GetComponent<UIWidget>();
		if (label)
			s += ", text \"" + label.text + "\"";
		if (bar)
			s += ", value " + bar.value.ToString(CultureInfo.InvariantCulture);
		if (widget is UISprite)
			s += ", fill " + ((UISprite)widget).fillAmount.ToString(CultureInfo.InvariantCulture);
		if (widget)
			s += ", alpha " + widget.alpha.ToString("0.##", CultureInfo.InvariantCulture);
		return s;
	}

	/// <summary>Runs one command line.</summary>
	public static void Execute(string line)
	{
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return;
		GameObject go = w.Length > 1 ? Find(w[1]) : null;
		switch (w[0])
		{
			case "lang":
				Application.systemLanguage = w[1] == "ru" ? SystemLanguage.Russian : SystemLanguage.English;
				break;
			case "pref":
				int i;
				if (int.TryParse(w[2], out i))
					PlayerPrefs.SetInt(w[1], i);
				else
					PlayerPrefs.SetFloat(w[1], float.Parse(w[2], CultureInfo.InvariantCulture));
				break;
			case "load":
				int index = Array.IndexOf(SceneNames, w[1]);
				Load(index >= 0 ? index : int.Parse(w[1]));
				// The player sees the scene after its first step, once its Start methods have run.
				Loop.RunStep();
				break;
			case "wait":
				Loop.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
				break;
			case "call":
			case "move":
			case "show":
				if (!go)
					Console.WriteLine("host: no object " + w[1]);
				else if (w[0] == "call")
					go.SendMessage(w[2], w.Length > 3 ? w[3] : null);
				else if (w[0] == "move")
					go.transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
				else
					Console.WriteLine(Show(go));
				break;
			default:
				Console.WriteLine("host: unknown command " + w[0]);
				break;
		}
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public static void Main()
	{
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				Execute(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("host: " + e);
			}
		}
	}
}
