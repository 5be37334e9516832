// The host: stands in for the engine's player. It builds a scene as its inspector would have set
// it, starts it, steps it, and delivers what a player does from typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

public static partial class Host
{
	public static readonly string[] SceneNames = { "splash", "menu", "garage", "bus", "taxi", "tram", "roads" };
	/// <summary>How far each finger on the screen moves in a step, and what the fingers pressed.</summary>
	static Vector2[] drags = new Vector2[0];
	static List<KeyValuePair<EventTrigger, int>> pressed = new List<KeyValuePair<EventTrigger, int>>();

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
			s += ", alpha " + widget.alpha.ToString("0.##", CultureInfo.InvariantCulture) + ", aspect " + widget.keepAspectRatio + (widget.enabled ? "" : ", hidden");
		if (Math.Abs(go.transform.rotation.w) < 0.9999999f)
			s += ", rotation " + go.transform.eulerAngles;
		if (go.transform.localScale != Vector3.one)
			s += ", scale " + go.transform.localScale;
		AudioSource audio = go.GetComponent<AudioSource>();
		if (audio && audio.volume != 1)
			s += ", volume " + audio.volume.ToString("0.##", CultureInfo.InvariantCulture);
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
				Loop.Run(Number(w[1]), Drag);
				break;
			case "touch":
				Touch(w);
				break;
			case "screen":
				Screen.width = int.Parse(w[1]);
				Screen.height = int.Parse(w[2]);
				break;
			case "call":
			case "move":
			case "slide":
			case "show":
				if (!go)
					Console.WriteLine("host: no object " + w[1]);
				else if (w[0] == "call")
					go.SendMessage(w[2], w.Length > 3 ? w[3] : null);
				else if (w[0] == "move")
				{
					go.transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
					if (w.Length > 5)
						go.transform.rotation = Quaternion.Euler(0, Number(w[5]), 0);
				}
				else if (w[0] == "slide")
					go.GetComponent<UIProgressBar>().value = Number(w[2]);
				else
					Console.WriteLine(Show(go));
				break;
			default:
				Console.WriteLine("host: unknown command " + w[0]);
				break;
		}
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>Lifts the fingers on the screen, releasing what they pressed, then puts down one
	/// for each X Y DX DY given: it presses the event trigger whose rect it comes down in.</summary>
	static void Touch(string[] w)
	{
		foreach (var p in pressed.Where(p => p.Key))
			p.Key.OnPointerUp(new PointerEventData { pointerId = p.Value });
		pressed.Clear();
		int count = (w.Length - 1) / 4;
		Input.touches = new Touch[count];
		drags = new Vector2[count];
		for (int i = 0; i < count; i++)
		{
			Input.touches[i] = new Touch { fingerId = i, position = new Vector2(Number(w[4 * i + 1]), Number(w[4 * i + 2])), phase = TouchPhase.Began };
			drags[i] = new Vector2(Number(w[4 * i + 3]), Number(w[4 * i + 4]));
		}
		Vector3[] corners = new Vector3[4];
		EventTrigger[] triggers = Loop.Objects.Where(g => g.activeInHierarchy && g.transform is RectTransform)
			.Select(g => g.GetComponent<EventTrigger>()).Where(t => t).ToArray();
		foreach (Touch finger in Input.touches)
			foreach (EventTrigger trigger in triggers)
			{
				((RectTransform)trigger.transform).GetWorldCorners(corners);
				Vector2 at = finger.position;
				if (at.x < corners[0].x || at.x > corners[2].x || at.y < corners[0].y || at.y > corners[2].y)
					continue;
				pressed.Add(new KeyValuePair<EventTrigger, int>(trigger, finger.fingerId));
				trigger.OnPointerDown(new PointerEventData { pointerId = finger.fingerId });
			}
	}

	/// <summary>After a step, each finger moves by its drag.</summary>
	static void Drag()
	{
		for (int i = 0; i < Input.touches.Length; i++)
		{
			Input.touches[i].phase = TouchPhase.Moved;
			Input.touches[i].deltaPosition = drags[i];
			Input.touches[i].position = new Vector2(Input.touches[i].position.x + drags[i].x, Input.touches[i].position.y + drags[i].y);
		}
	}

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
