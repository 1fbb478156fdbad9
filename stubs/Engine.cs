// Stand-in for the game engine's object model and host loop (UnityEngine): objects, components,
// scenes, frames, coroutines and a plain overlap physics. No rendering; the host drives the frames.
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
		internal virtual bool Alive { get { return !destroyed; } }

		public static implicit operator bool(Object o) { return o != null && o.Alive; }

		public static void Destroy(Object obj)
		{
			// Only a GameObject is destroyed here, and at once; Unity also destroys components and
			// waits until the end of the frame.
			if (obj is GameObject go && go)
			{
				go.destroyed = true;
				Engine.objects.Remove(go);
				foreach (Transform child in go.transform.children.ToList())
					Destroy(child.gameObject);
			}
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = Engine.Clone((GameObject)original, null);
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		public static Object FindObjectOfType(Type type)
		{
			return Engine.Live().SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).keep = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool active = true, keep, prefab;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		internal bool InScene { get { return this && !prefab && activeInHierarchy; } }

		/// <summary>
		/// Switching activity sends no OnEnable or OnDisable here, unlike Unity.
		/// </summary>
		public void SetActive(bool value) { active = value; }
		public bool CompareTag(string value) { return tag == value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			return c;
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (!prefab)
				Engine.Send(c, "Awake");
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }

		public static GameObject Find(string name)
		{
			return Engine.Live().FirstOrDefault(g => g.name == name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal override bool Alive { get { return gameObject; } }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.components.FirstOrDefault(type.IsInstanceOfType); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		internal Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			// Returns nothing here, where Unity returns a Coroutine.
			Engine.Step(new Engine.Routine { owner = this, body = routine });
		}

		public static void print(object message) { Debug.Log(message); }
	}

	/// <summary>Position is kept relative to the parent, so children move with it; rotation is not inherited.</summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public void Rotate(Vector3 euler) { eulerAngles = eulerAngles + euler; }

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			float flat = (float)Math.Sqrt(d.x * d.x + d.z * d.z);
			rotation = Quaternion.Euler(-(float)(Math.Atan2(d.y, flat) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>The host's side: scene builders, the frame loop, coroutines and overlap physics.</summary>
	public static class Engine
	{
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static bool quit;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static string pending;
		static float clock;
		static int loadingFrames;
		static List<Routine> routines = new List<Routine>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float resumeAt;
		}

		public static IEnumerable<GameObject> Live() { return objects.Where(g => g.InScene).ToList(); }

		/// <summary>Start goes once to each script before its first Update; a script turned off meanwhile is skipped.</summary>
		static void Each(string message)
		{
			foreach (MonoBehaviour b in Live().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
				if (b.enabled && b.gameObject.InScene && b.started == (message != "Start"))
				{
					b.started = true;
					Send(b, message);
				}
		}

		/// <summary>A prefab: held outside the scene, neither updated nor found, cloned by Instantiate.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			objects.Remove(go);
			go.prefab = true;
			return go;
		}

		internal static GameObject Clone(GameObject original, Transform parent)
		{
			GameObject go = new GameObject(original.name) { tag = original.tag, active = original.active };
			go.transform.parent = parent;
			go.transform.localPosition = original.transform.localPosition;
			go.transform.rotation = original.transform.rotation;
			foreach (Component c in original.components.Where(c => !(c is Transform)))
				go.Attach(c.Copy());
			foreach (Transform child in original.transform.children)
				Clone(child.gameObject, go.transform);
			return go;
		}

		/// <summary>Calls a script's message method, if it has one; an exception is printed and the loop goes on.</summary>
		internal static void Send(Component c, string message, params object[] args)
		{
			MethodInfo m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
				Guard(() => m.Invoke(c, args));
		}

		public static void Guard(Action action)
		{
			try { action(); }
			catch (Exception e)
			{
				e = (e as TargetInvocationException)?.InnerException ?? e;
				Console.WriteLine(e.GetType().Name + ": " + e.Message + e.StackTrace?.Split('\n')[0]);
			}
		}

		internal static void Step(Routine r)
		{
			Guard(() =>
			{
				if (!r.body.MoveNext())
					return;
				r.resumeAt = clock + ((r.body.Current as WaitForSeconds)?.seconds ?? 0);
				routines.Add(r);
			});
		}

		/// <summary>Forgets every object, routine and contact, for a fresh start.</summary>
		public static void Reset()
		{
			objects.Clear();
			routines.Clear();
			touching.Clear();
			pending = null;
			quit = false;
			Time.timeScale = 1;
			AudioListener.pause = false;
		}

		/// <summary>Runs one frame of dt seconds of real time.</summary>
		public static void Frame(float dt)
		{
			Time.deltaTime = dt * Time.timeScale;
			clock += Time.deltaTime;
			Each("Start");
			Each("Update");
			// A routine started during Start or Update that yields null resumes later in this same
			// frame, since due routines are picked after Update; Unity resumes it the next frame.
			List<Routine> due = routines.Where(r => r.resumeAt <= clock).ToList();
			routines.RemoveAll(due.Contains);
			// Only a destroyed owner ends a routine here; Unity also stops an object's coroutines
			// when the object is deactivated.
			foreach (Routine r in due.Where(r => r.owner))
				Step(r);
			// Physics runs after Update here; Unity sends trigger and collision messages in its
			// physics step before Update.
			Physics();
			Each("OnGUI");
			Input.keys.Clear();
			Input.touches = new Touch[0];
			if (loadingFrames > 0 && --loadingFrames == 0)
				Application.isLoadingLevel = false;
			if (pending != null)
				LoadNow();
		}

		static void LoadNow()
		{
			string name = pending;
			pending = null;
			foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.keep).ToList())
				Object.Destroy(go);
			touching.Clear();
			Application.loadedLevelName = name;
			Application.isLoadingLevel = true;
			loadingFrames = 1;
			scenes[name]();
		}

		/// <summary>Reports, once, each body that has come to overlap another collider.</summary>
		static void Physics()
		{
			List<Collider> colliders = Live().SelectMany(g => g.components).OfType<Collider>().ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Collider a in colliders.Where(c => c.GetComponent<Rigidbody>()))
				foreach (Collider b in colliders.Where(c => c.gameObject != a.gameObject && a.Overlaps(c)))
				{
					now.Add((a, b));
					if (touching.Contains((a, b)))
						continue;
					if (a.isTrigger || b.isTrigger)
					{
						Tell(a.gameObject, "OnTriggerEnter", b);
						Tell(b.gameObject, "OnTriggerEnter", a);
					}
					else
					{
						Vector3 point = (a.transform.position + b.transform.position) * 0.5f;
						Tell(a.gameObject, "OnCollisionEnter", new Collision(b.gameObject, point));
						Tell(b.gameObject, "OnCollisionEnter", new Collision(a.gameObject, point));
					}
				}
			// Only entering is reported, with no exit or stay messages, and contacts never push
			// bodies apart, unlike Unity.
			touching = now;
		}

		static void Tell(GameObject go, string message, object arg)
		{
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
				if (go)
					Send(b, message, arg);
		}
	}
}
