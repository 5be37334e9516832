// Stand-in for the game engine's objects (UnityEngine): Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform and RectTransform, plus Loop, the host's part that starts a scene and
// steps it. Nothing is drawn; only the members the game calls, written from its calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be instantiated in this stub; Unity also takes a component and
			// returns the matching component of the copy.
			GameObject copy = Loop.Clone((GameObject)original, null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Loop.Sync(copy);
			return copy;
		}

		public static void Destroy(Object obj, float t = 0)
		{
			if (obj)
				Loop.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static T FindObjectOfType<T>() where T : Component
		{
			return Loop.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c);
		}
	}

	public class GameObject : Object
	{
		/// <summary>
		/// Any string is accepted as a tag here, while Unity throws when a tag not defined in the
		/// project is set.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name = "New Game Object", params Type[] types)
		{
			this.name = name;
			Type t = types.FirstOrDefault(x => typeof(Transform).IsAssignableFrom(x)) ?? typeof(Transform);
			transform = (Transform)Attach(t);
			foreach (Type c in types.Where(x => x != t))
				AddComponent(c);
			Loop.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			active = value;
			Loop.Sync(this);
		}

		internal Component Attach(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>(true))
				if (!components.Any(c => r.type.IsInstanceOfType(c)))
					AddComponent(r.type);
			Component added = Attach(type);
			Loop.Sync(this);
			return added;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		/// <summary>
		/// This stub also searches inactive objects, the object itself included, while Unity by
		/// default returns a component only from an active GameObject.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			foreach (Transform child in transform.children)
				if (found == null)
					found = child.gameObject.GetComponentInChildren<T>();
			return found;
		}

		/// <summary>Calls the named method, of any access, on every behaviour of this object.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			int calls = components.OfType<MonoBehaviour>().ToArray().Count(b => Loop.Call(b, methodName, value));
			if (calls == 0)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public bool CompareTag(string tag) { return gameObject.tag == tag; }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true, awoken, isOn, started;
		public bool enabled
		{
			get { return isEnabled; }
			set { isEnabled = value; Loop.Sync(gameObject); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time)
		{
			Loop.invokes.Add(new KeyValuePair<MonoBehaviour, KeyValuePair<string, float>>(this, new KeyValuePair<string, float>(methodName, Time.time + time)));
		}

		public void StartCoroutine(IEnumerator routine)
		{
			// Whatever the routine yields, WaitForSeconds included, the stub resumes it at the
			// next step, while Unity waits as the yielded value asks.
			if (routine.MoveNext())
				Loop.coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine));
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			// The parent's scale is ignored here, for getting and setting alike; Unity scales
			// localPosition by the parent's scale before rotating it.
			get { return parent ? parent.position + parent.rotation * localPosition : localPosition; }
			set { localPosition = parent ? Quaternion.Inverse(parent.rotation) * (value - parent.position) : value; }
		}

		public Quaternion rotation
		{
			get { return parent ? parent.rotation * localRotation : localRotation; }
			set { localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value)
					value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		public void LookAt(Vector3 worldPosition)
		{
			if (worldPosition != position)
				rotation = Quaternion.LookRotation(worldPosition - position);
		}

		/// <summary>
		/// Only a direct child's name matches here; Unity's Find, which FindChild stands for, also
		/// takes a path such as a/b.
		/// </summary>
		public Transform FindChild(string childName) { return children.FirstOrDefault(c => c.gameObject.name == childName); }
	}

	public class RectTransform : Transform
	{
		/// <summary>Width and height, centred on the position.</summary>
		public Vector2 sizeDelta;

		/// <summary>Bottom-left, top-left, top-right, bottom-right.</summary>
		public void GetWorldCorners(Vector3[] corners)
		{
			// The stub centres the rect on position and ignores pivot, anchors, rotation and
			// scale, all of which Unity's corners follow.
			Vector3 p = position;
			float w = sizeDelta.x / 2, h = sizeDelta.y / 2;
			corners[0] = new Vector3(p.x - w, p.y - h, p.z);
			corners[1] = new Vector3(p.x - w, p.y + h, p.z);
			corners[2] = new Vector3(p.x + w, p.y + h, p.z);
			corners[3] = new Vector3(p.x + w, p.y - h, p.z);
		}
	}

	/// <summary>
	/// The host's part: a scene is built, then Begin wakes it (Awake and OnEnable of every active
	/// behaviour, before any Start), then each Step of 0.02 s runs Start once before a behaviour's
	/// first step, FixedUpdate, trigger contacts, Update, LateUpdate, coroutines, Invoke timers,
	/// scene loads and the Destroys.
	/// </summary>
	public static class Loop
	{
		public const float Step = 0.02f;
		/// <summary>Builds and starts the scene of the index the game asks for.</summary>
		public static Action<int> SceneLoader;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static List<KeyValuePair<MonoBehaviour, KeyValuePair<string, float>>> invokes = new List<KeyValuePair<MonoBehaviour, KeyValuePair<string, float>>>();
		internal static List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
		internal static List<AsyncOperation> loads = new List<AsyncOperation>();
		internal static int pendingScene = -1;
		static HashSet<Tuple<Collider, Collider>> contacts = new HashSet<Tuple<Collider, Collider>>();
		static bool running;

		public static IEnumerable<GameObject> Objects { get { return objects; } }

		/// <summary>Takes an object out of the scene, as a prefab or a loaded resource.</summary>
		public static GameObject Asset(GameObject go)
		{
			objects.Remove(go);
			foreach (Transform child in go.transform.children)
				Asset(child.gameObject);
			return go;
		}

		/// <summary>Unloads the scene: every object is destroyed at once.</summary>
		public static void Clear()
		{
			running = false;
			foreach (GameObject go in objects.ToArray())
				DestroyNow(go);
			destroys.Clear();
			invokes.Clear();
			coroutines.Clear();
			loads.Clear();
			contacts.Clear();
			pendingScene = -1;
		}

		public static void Begin()
		{
			running = true;
			foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToArray())
				Sync(go);
		}

		/// <summary>Runs the steps of that many seconds; afterStep, where given, follows each.</summary>
		public static void Run(float seconds, Action afterStep = null)
		{
			for (int i = 0; i < Math.Round(seconds / Step); i++)
			{
				RunStep();
				if (afterStep != null)
					afterStep();
			}
		}

		public static void RunStep()
		{
			Time.deltaTime = Step * Time.timeScale;
			Time.time += Time.deltaTime;
			MonoBehaviour[] all = objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
			foreach (MonoBehaviour b in all.Where(b => b.isOn && !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			Each(all, "FixedUpdate");
			Triggers();
			Each(all, "Update");
			Each(all, "LateUpdate");
			foreach (var c in coroutines.ToArray())
				if (!c.Key || !c.Key.gameObject.activeInHierarchy || !c.Value.MoveNext())
					coroutines.Remove(c);
			foreach (var i in invokes.Where(i => i.Value.Value <= Time.time).ToArray())
			{
				invokes.Remove(i);
				if (i.Key)
					Call(i.Key, i.Value.Key);
			}
			foreach (AsyncOperation load in loads.ToArray())
				load.Advance();
			foreach (var d in destroys.Where(d => d.Value <= Time.time).ToArray())
			{
				destroys.Remove(d);
				DestroyNow(d.Key);
			}
			if (pendingScene >= 0)
			{
				int index = pendingScene;
				pendingScene = -1;
				SceneLoader(index);
			}
		}

		static void Each(MonoBehaviour[] all, string message)
		{
			foreach (MonoBehaviour b in all)
				if (b.isOn && b.started)
					Call(b, message);
		}

		/// <summary>Calls a method of any access by name; false when the behaviour has none.</summary>
		internal static bool Call(MonoBehaviour b, string message, object value = null)
		{
			MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { value is string && ps[0].ParameterType != typeof(string)
				? Convert.ChangeType(value, ps[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) : value };
			m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
			return true;
		}

		/// <summary>Brings each behaviour of the object and its children in line with its state:
		/// Awake once its object is first active, then OnEnable or OnDisable as it turns on or off.</summary>
		internal static void Sync(GameObject go)
		{
			if (!running || go.destroyed)
				return;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
			{
				if (!b.awoken && go.activeInHierarchy)
				{
					b.awoken = true;
					Call(b, "Awake");
				}
				bool on = b.awoken && !b.destroyed && go.activeInHierarchy && b.enabled;
				if (on != b.isOn)
				{
					b.isOn = on;
					Call(b, on ? "OnEnable" : "OnDisable");
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
				Sync(child.gameObject);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			if (ReferenceEquals(go, null))
			{
				Component c = (Component)obj;
				MonoBehaviour b = c as MonoBehaviour;
				if (!ReferenceEquals(b, null) && b.isOn)
					Call(b, "OnDisable");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (Transform child in go.transform.children.ToArray())
				DestroyNow(child.gameObject);
			foreach (Component c in go.components.ToArray())
				DestroyNow(c);
			go.destroyed = true;
			go.transform.destroyed = true;
			if (go.transform.parent)
				go.transform.parent.children.Remove(go.transform);
			objects.Remove(go);
		}

		/// <summary>Copies an object with its children and the public fields of their components,
		/// arrays as new arrays; references inside the copied hierarchy point at the copies.</summary>
		internal static GameObject Clone(GameObject original, Transform parent)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(original, parent, map);
			foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
			{
				foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)
					.Where(f => f.DeclaringType != typeof(Component) && f.DeclaringType != typeof(Object)))
					f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
				if (pair.Key is Behaviour)
					((Behaviour)pair.Value).isEnabled = ((Behaviour)pair.Key).isEnabled;
			}
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(parent ? original.name : original.name + "(Clone)", original.transform.GetType());
			copy.tag = original.tag;
			copy.SetActive(original.activeSelf);
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components.Where(c => !(c is Transform)))
				map[c] = copy.Attach(c.GetType());
			foreach (Transform child in original.transform.children)
				Copy(child.gameObject, copy.transform, map);
			return copy;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null))
				return map.ContainsKey(o) ? map[o] : o;
			Array a = value as Array;
			if (a == null)
				return value;
			Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
			for (int i = 0; i < a.Length; i++)
				copy.SetValue(Remap(a.GetValue(i), map), i);
			return copy;
		}

		/// <summary>Overlapping enabled boxes, one of them a trigger, send OnTriggerEnter, then
		/// OnTriggerStay each step, then OnTriggerExit, to the behaviours of both objects, disabled
		/// ones too.</summary>
		static void Triggers()
		{
			Collider[] all = Colliders().ToArray();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
					if ((all[i].isTrigger || all[j].isTrigger) && all[i].gameObject != all[j].gameObject && all[i].Overlaps(all[j]))
						now.Add(Tuple.Create(all[i], all[j]));
			foreach (var pair in now)
				Touch(pair, contacts.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (var pair in contacts.Where(p => !now.Contains(p) && p.Item1.gameObject && p.Item2.gameObject))
				Touch(pair, "OnTriggerExit");
			contacts = now;
		}

		static void Touch(Tuple<Collider, Collider> pair, string message)
		{
			foreach (MonoBehaviour b in pair.Item1.gameObject.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToArray())
				Call(b, message, pair.Item2);
			foreach (MonoBehaviour b in pair.Item2.gameObject.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToArray())
				Call(b, message, pair.Item1);
		}

		internal static IEnumerable<Collider> Colliders()
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled);
		}
	}
}
