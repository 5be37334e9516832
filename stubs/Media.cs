// Stand-in for the game engine's animation, sound and light components (UnityEngine): they keep
// what the game sets on them and play nothing; a sound counts as playing for its clip's length, and
// the clip that starts is named on the console.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		public float speed = 1;
		public bool applyRootMotion;
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public int GetInteger(string name) { object v; return parameters.TryGetValue(name, out v) ? (int)v : 0; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
	}

	public class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
	}

	public class AudioClip : Object
	{
		/// <summary>Seconds; set by the host.</summary>
		public float length = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1, spatialBlend = 1, minDistance = 1, maxDistance = 500;
		public bool playOnAwake = true, loop;
		AudioClip playing;
		float started;

		public bool isPlaying { get { return playing != null && (loop || Time.time < started + playing.length); } }
		public void Play() { PlayOneShot(clip); }

		/// <summary>Says which clip starts, as the player would hear it.</summary>
		public void PlayOneShot(AudioClip sound)
		{
			if (sound)
				Console.WriteLine("sound: " + sound.name);
			playing = sound;
			started = Time.time;
		}
	}

	public class Light : Behaviour { }

	public class MeshFilter : Component { }
}

namespace UnityEngine.EventSystems
{
	public enum EventTriggerType { PointerDown, PointerUp }

	public class BaseEventData { }

	public class PointerEventData : BaseEventData
	{
		public int pointerId;
	}

	/// <summary>Hands the pointer events that the host delivers to the entries listening for them.</summary>
	public class EventTrigger : MonoBehaviour
	{
		public class TriggerEvent
		{
			List<System.Action<BaseEventData>> listeners = new List<System.Action<BaseEventData>>();
			public void AddListener(System.Action<BaseEventData> call) { listeners.Add(call); }
			public void Invoke(BaseEventData data) { listeners.ForEach(l => l(data)); }
		}

		public class Entry
		{
			public EventTriggerType eventID;
			public TriggerEvent callback = new TriggerEvent();
		}

		public List<Entry> triggers = new List<Entry>();

		public void OnPointerDown(PointerEventData data) { Raise(EventTriggerType.PointerDown, data); }
		public void OnPointerUp(PointerEventData data) { Raise(EventTriggerType.PointerUp, data); }
		void Raise(EventTriggerType id, BaseEventData data) { triggers.FindAll(e => e.eventID == id).ForEach(e => e.callback.Invoke(data)); }
	}
}

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour { }

	public class Button : MonoBehaviour { }
}
