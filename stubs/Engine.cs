// Stand-in for the Unity 4 engine's core (UnityEngine): objects, components, scenes, the frame
// loop, messages and coroutines, done for real. Rendering and physics are not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The player loop: scene builders by build index, frames, deferred destroys and loads.
	/// </summary>
	public static class Engine
	{
		public static readonly List<Action> Scenes = new List<Action>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<GameObject> doomed = new List<GameObject>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static int pendingLevel = -1;
		internal static bool loading;
		static int frame;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public string name;
			public float resumeAt;
			public int frame;
			public bool done;
		}

		/// <summary>The active objects of the scene not being destroyed, in the order they were made.</summary>
		public static List<GameObject> Objects
		{
			get { return objects.FindAll(o => o.activeInHierarchy && !o.dying); }
		}

		/// <summary>Takes an object and its children out of the scene, to serve as a prefab.</summary>
		public static GameObject Prefab(GameObject go)
		{
			objects.Remove(go);
			foreach (Transform c in go.transform.children)
				Prefab(c.gameObject);
			return go;
		}

		/// <summary>Drops every object, kept ones too, and all pending work: a fresh start.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				Kill(go);
			routines.Clear();
			doomed.Clear();
			pendingLevel = -1;
			Time.timeScale = 1;
			Input.touches = new Touch[0];
			Application.platform = RuntimePlatform.LinuxPlayer;
		}

		/// <summary>One frame of the given length: Start, Update, coroutines, then destroys and loads.</summary>
		public static void Frame(float seconds)
		{
			Flush();
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtime += seconds;
			foreach (MonoBehaviour s in Scripts())
			{
				if (!s.started && Live(s))
				{
					s.started = true;
					Call(s, "Start", null);
				}
			}
			foreach (MonoBehaviour s in Scripts())
			{
				if (s.started && Live(s))
					Call(s, "Update", null);
			}
			foreach (Routine r in routines.ToArray())
			{
				if (!r.done && r.frame != frame && Time.time >= r.resumeAt && !r.owner.gameObject.destroyed)
					Step(r);
			}
			routines.RemoveAll(r => r.done || r.owner.gameObject.destroyed);
			Flush();
		}

		static List<MonoBehaviour> Scripts()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components)
					if (c is MonoBehaviour)
						all.Add((MonoBehaviour)c);
			return all;
		}

		static bool Live(MonoBehaviour s)
		{
			return s.enabled && !s.gameObject.destroyed && s.gameObject.activeInHierarchy;
		}

		static void Flush()
		{
			foreach (GameObject go in doomed.ToArray())
				Kill(go);
			doomed.Clear();
			if (pendingLevel < 0)
				return;
			int level = pendingLevel;
			pendingLevel = -1;
			foreach (GameObject go in objects.ToArray())
				if (!go.Root().kept)
					Kill(go);
			Application.loadedLevel = level;
			loading = true;
			Scenes[level]();
			loading = false;
			foreach (GameObject go in objects.ToArray())
				Awaken(go);
		}

		internal static void Destroy(GameObject go)
		{
			go.dying = true;
			doomed.Add(go);
		}

		static void Kill(GameObject go)
		{
			go.destroyed = true;
			objects.Remove(go);
			foreach (Transform c in go.transform.children.ToArray())
				Kill(c.gameObject);
			go.transform.parent = null;
		}

		/// <summary>Runs Awake once for each script of the object and its children that are active.</summary>
		internal static void Awaken(GameObject go)
		{
			if (loading || go.destroyed || !go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToArray())
				Awaken(c as MonoBehaviour);
			foreach (Transform c in go.transform.children.ToArray())
				Awaken(c.gameObject);
		}

		internal static void Awaken(MonoBehaviour s)
		{
			if (s == null || s.awoken || loading || !s.gameObject.activeInHierarchy || !objects.Contains(s.gameObject))
				return;
			s.awoken = true;
			Call(s, "Awake", null);
		}

		/// <summary>Calls a script's method by name, if it has one; an IEnumerator it returns runs as a coroutine.</summary>
		internal static void Call(MonoBehaviour s, string name, object arg)
		{
			string key = s.GetType().FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
				methods[key] = m = s.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return;
			try
			{
				object result = m.Invoke(s, m.GetParameters().Length == 0 ? null : new object[] { arg });
				if (result is IEnumerator)
					Run(s, (IEnumerator)result, name);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine(e.InnerException);
			}
		}

		/// <summary>Starts a coroutine: it runs to its first yield at once.</summary>
		internal static void Run(MonoBehaviour owner, IEnumerator body, string name)
		{
			Routine r = new Routine { owner = owner, body = body, name = name, frame = frame };
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r)
		{
			try
			{
				r.done = !r.body.MoveNext();
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
				r.done = true;
			}
			WaitForSeconds wait = r.done ? null : r.body.Current as WaitForSeconds;
			r.resumeAt = Time.time + (wait == null ? 0 : wait.seconds);
		}

		internal static void Stop(MonoBehaviour owner, string name)
		{
			foreach (Routine r in routines)
				if (r.owner == owner && r.name == name)
					r.done = true;
		}
	}

	public class Object
	{
		public string name;
		internal bool destroyed;
		internal bool dying;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be cloned here: any other Object throws InvalidCastException,
			// while Unity also instantiates a component by cloning its object.
			GameObject go = ((GameObject)original).Clone(null);
			go.name = original.name + "(Clone)";
			go.transform.position = position;
			Engine.Awaken(go);
			return go;
		}

		public static void Destroy(Object obj)
		{
			// A component passed here throws InvalidCastException; Unity destroys just that
			// component.
			Engine.Destroy((GameObject)obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).kept = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			active = value;
			Engine.Awaken(this);
		}

		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T)
					return (T)c;
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Engine.Awaken(c as MonoBehaviour);
			return c;
		}

		/// <summary>Calls the method on every script of this object.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// A method no script has is skipped in silence, while Unity's SendMessage by default
			// logs an error when there is no receiver.
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour)
					Engine.Call((MonoBehaviour)c, methodName, value);
		}

		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// Any tag string is accepted and an unknown one gives an empty array, while Unity
			// throws for a tag that is not defined.
			return Engine.objects.FindAll(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		internal GameObject Root()
		{
			return transform.parent == null ? this : transform.parent.gameObject.Root();
		}

		/// <summary>A copy in the scene, with its components' field values and its children.</summary>
		internal GameObject Clone(Transform parent)
		{
			GameObject go = new GameObject(name);
			go.tag = tag;
			go.active = active;
			go.transform.parent = parent;
			go.transform.localPosition = transform.localPosition;
			go.transform.localScale = transform.localScale;
			go.transform.localEulerAngles = transform.localEulerAngles;
			foreach (Component c in components)
				if (!(c is Transform))
					go.components.Add(c.Copy(go));
			foreach (Transform c in transform.children)
				c.gameObject.Clone(go.transform);
			return go;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public Collider collider { get { return gameObject.collider; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }
		public Animation animation { get { return gameObject.animation; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		internal Component Copy(GameObject owner)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			MonoBehaviour s = c as MonoBehaviour;
			if (s != null)
				s.awoken = s.started = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Run(this, routine, null);
		}

		public void StartCoroutine(string methodName)
		{
			Engine.Call(this, methodName, null);
		}

		public void StopCoroutine(string methodName)
		{
			Engine.Stop(this, methodName);
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 localEulerAngles;
		internal List<Transform> children = new List<Transform>();
		Transform up;

		public Vector3 position
		{
			// Only parent offsets add up; the parents' rotation and scale are ignored, unlike
			// Unity, which applies both.
			get { return up == null ? localPosition : up.position + localPosition; }
			set { localPosition = up == null ? value : value - up.position; }
		}

		/// <summary>Moves the child between the parents' lists, keeping where it stands.</summary>
		public Transform parent
		{
			get { return up; }
			set
			{
				Vector3 at = position;
				if (up != null)
					up.children.Remove(this);
				up = value;
				if (up != null)
					up.children.Add(this);
				position = at;
			}
		}

		public Transform FindChild(string name)
		{
			return children.Find(c => c.gameObject.name == name);
		}

		public void DetachChildren()
		{
			foreach (Transform c in children.ToArray())
				c.parent = null;
		}

		public void Rotate(Vector3 eulerAngles)
		{
			localEulerAngles = localEulerAngles + eulerAngles;
		}
	}
}
