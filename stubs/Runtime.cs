// Stand-in for the game engine's runtime services (UnityEngine): Time, Random, Debug, Gizmos,
// PlayerPrefs in memory, Resources (what the host registered), Screen, Input and Application set
// by the host, scene loading handed to the host's loader, and the attributes the game uses.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
		/// <summary>Game time since the host started, in seconds.</summary>
		public static float time;
	}

	public static class Random
	{
		static System.Random generator = new System.Random();
		public static void InitState(int seed) { generator = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		/// <summary>Draws only in an editor's scene view: nothing here.</summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	/// <summary>Draws only in an editor: nothing here.</summary>
	public static class Gizmos
	{
		public static Color color;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static float GetFloat(string key, float defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Resources
	{
		/// <summary>Filled by the host: the objects a build would hold under Resources.</summary>
		public static Dictionary<string, Object> registered = new Dictionary<string, Object>();
		public static Object Load(string path) { Object o; return registered.TryGetValue(path, out o) ? o : null; }
	}

	/// <summary>Set by the host.</summary>
	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static float dpi = 320;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>Set by the host: the touches, mouse and axes of the current step.</summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }
	}

	public enum SystemLanguage { English, Russian }

	public enum ConnectionTesterStatus { Undetermined }

	public static class Application
	{
		/// <summary>Set by the host.</summary>
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static void LoadLevel(int index) { Loop.pendingScene = index; }

		public static AsyncOperation LoadLevelAsync(int index)
		{
			AsyncOperation load = new AsyncOperation { scene = index };
			Loop.loads.Add(load);
			return load;
		}
	}

	/// <summary>Reports progress over a few steps, then is done and hands the scene to the loader.</summary>
	public class AsyncOperation
	{
		internal int scene;
		public float progress;
		public bool isDone;

		internal void Advance()
		{
			progress = Math.Min(1, progress + 0.25f);
			if (progress < 1)
				return;
			isDone = true;
			Loop.loads.Remove(this);
			Loop.pendingScene = scene;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	public class HideInInspector : Attribute { }

	public class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) { Application.LoadLevel(sceneBuildIndex); }
	}
}

// Namespaces the game only names in a using: each holds one empty engine type.
namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour { }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public class GameCenterPlatform { }
}
