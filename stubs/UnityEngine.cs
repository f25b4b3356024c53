// Stand-in for the Unity engine (UnityEngine namespace), which cannot run here: objects, components and the
// scene's frame loop, with only the members that the game's scripts and its host call. No renderer, no
// physics simulation and no sound device: Rigidbody, Collider and AudioSource keep their state. Engine is the
// host's side: it loads a scene through the host's builder and runs the frames (see DESIGN.md).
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

		/// <summary>False for null and for destroyed objects, as in Unity.</summary>
		public static implicit operator bool(Object o)
		{
			return o != null && !o.destroyed;
		}

		/// <summary>Takes effect at the end of the frame, or t seconds later.</summary>
		public static void Destroy(Object obj, float t = 0)
		{
			Engine.destroys.Add(new KeyValuePair<Object, double>(obj, Engine.time + t));
		}

		public static void DontDestroyOnLoad(Object target)
		{
			Engine.kept.Add(target);
		}

		/// <summary>An active copy of the object (name, tag and scale) placed in the scene.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		/// <summary>A new object joins the loaded scene.</summary>
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			Engine.objects.Add(this);
		}

		public bool activeSelf { get; private set; } = true;

		/// <summary>Active, and so is every parent: the parent serves the active state only.</summary>
		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		/// <summary>A behaviour added outside a scene load gets Awake at once.</summary>
		public Component AddComponent(Type componentType)
		{
			var component = (Component)Activator.CreateInstance(componentType);
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour behaviour && !Engine.loading) Engine.Call(behaviour, "Awake");
			return component;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return components.Find(c => type.IsInstanceOfType(c));
		}

		public Component GetComponent(string type)
		{
			return components.Find(c => c.GetType().Name == type);
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		/// <summary>The first active object in the scene with the tag, or null.</summary>
		public static GameObject FindWithTag(string tag)
		{
			return Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);
		}

		public void SendMessage(string methodName)
		{
			Engine.Send(this, methodName, new object[0], true);
		}

		public void SendMessage(string methodName, object value)
		{
			Engine.Send(this, methodName, new[] { value }, true);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.Run(this, routine);
		}
	}

	/// <summary>
	/// Position, rotation and scale of one object. There is no hierarchy of positions: the local values are
	/// the object's own, and parent serves the active state alone.
	/// </summary>
	public class Transform : Component
	{
		public Transform parent;
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 localPosition
		{
			get { return position; }
			set { position = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		/// <summary>Turns about an axis of the object's own.</summary>
		public void Rotate(Vector3 axis, float angle)
		{
			rotation = rotation * Quaternion.AngleAxis(angle, axis);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		public void Rotate(Vector3 eulerAngles)
		{
			Rotate(eulerAngles.x, eulerAngles.y, eulerAngles.z);
		}

		public void Translate(Vector3 translation)
		{
			position = position + rotation * translation;
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}

		/// <summary>Points the forward axis at the point, keeping the world's up.</summary>
		public void LookAt(Vector3 worldPosition)
		{
			var d = worldPosition - position;
			double length = Math.Sqrt(Vector3.Dot(d, d));
			if (length < 1e-9) return;
			float pitch = (float)(Math.Asin(-d.y / length) * 180 / Math.PI);
			float yaw = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
			rotation = Quaternion.Euler(pitch, yaw, 0);
		}
	}

	public enum ForceMode
	{
		Impulse
	}

	/// <summary>Keeps its state; nothing is simulated. An impulse adds to the velocity (mass 1).</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		bool sleeping;

		public void Sleep() { sleeping = true; }
		public void WakeUp() { sleeping = false; }
		public bool IsSleeping() { return sleeping; }

		public void AddForce(Vector3 force, ForceMode mode)
		{
			velocity = velocity + force;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	/// <summary>The contact that the host hands to OnCollisionEnter.</summary>
	public class Collision
	{
		public Transform transform;

		public Collision(GameObject other)
		{
			transform = other.transform;
		}
	}

	/// <summary>Keeps its state; no sound device plays it.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		float level = 1;

		/// <summary>Kept between 0 and 1, as Unity keeps it.</summary>
		public float volume
		{
			get { return level; }
			set { level = Mathf.Clamp(value, 0, 1); }
		}

		public float pitch = 1;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
	}

	/// <summary>A blank placeholder for a sound: a named object.</summary>
	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class GUISkin : Object
	{
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double due;
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	/// <summary>The host's side of the stand-in: scene loading and the frame loop.</summary>
	public static class Engine
	{
		/// <summary>The host's builder: it makes the objects of the scene with that index.</summary>
		public static Action<int> builder;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly HashSet<Object> kept = new HashSet<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
		internal static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static double time;
		internal static bool loading;
		internal static int pendingLevel = -1;
		const double Slack = 1e-6;

		public static IEnumerable<GameObject> Objects { get { return objects; } }

		public static GameObject Find(string name)
		{
			return objects.Find(o => o.name == name);
		}

		/// <summary>Takes an object the builder made out of the scene, to serve as a prefab for Instantiate.</summary>
		public static GameObject Prefab(GameObject original)
		{
			objects.Remove(original);
			return original;
		}

		/// <summary>
		/// Ends every object not kept by DontDestroyOnLoad, builds the scene, then gives every new behaviour
		/// Awake once all their fields are set. An object destroyed in Awake is gone before any Start.
		/// </summary>
		public static void LoadLevel(int index)
		{
			pendingLevel = -1;
			foreach (var o in objects.ToArray())
			{
				if (!kept.Contains(o)) End(o);
			}
			coroutines.RemoveAll(c => !c.owner);
			int first = objects.Count;
			loading = true;
			builder(index);
			loading = false;
			foreach (var o in objects.Skip(first).ToArray())
			{
				foreach (var b in o.components.OfType<MonoBehaviour>().ToArray()) Call(b, "Awake");
			}
			DestroyDue();
		}

		/// <summary>
		/// One frame of Time.deltaTime: Start where due, Update, OnGUI, the coroutines that are due, then the
		/// Destroys that are due, then a pending LoadLevel.
		/// </summary>
		public static void Frame()
		{
			time += Time.deltaTime;
			var behaviours = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
			foreach (var b in behaviours)
			{
				if (!b.started && Runs(b))
				{
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach (var b in behaviours) if (b.started && Runs(b)) Call(b, "Update");
			foreach (var b in behaviours) if (b.started && Runs(b)) Call(b, "OnGUI");
			foreach (var c in coroutines.ToArray())
			{
				if (c.due <= time + Slack) Step(c);
			}
			DestroyDue();
			if (pendingLevel >= 0) LoadLevel(pendingLevel);
		}

		/// <summary>Sends a message to every active object, where a component has a receiver for it.</summary>
		public static void Broadcast(string methodName, object value)
		{
			foreach (var o in objects.ToArray()) Send(o, methodName, new[] { value }, false);
		}

		static bool Runs(MonoBehaviour b)
		{
			return b && b.enabled && b.gameObject.activeInHierarchy;
		}

		static void DestroyDue()
		{
			foreach (var d in destroys.ToArray())
			{
				if (d.Value > time + Slack) continue;
				destroys.Remove(d);
				End(d.Key);
			}
		}

		static void End(Object target)
		{
			target.destroyed = true;
			kept.Remove(target);
			if (target is GameObject o)
			{
				objects.Remove(o);
				foreach (var c in o.components) c.destroyed = true;
			}
			else if (target is Component c)
			{
				c.gameObject.components.Remove(c);
			}
		}

		/// <summary>Calls a message method with no arguments; one that returns IEnumerator runs as a coroutine.</summary>
		internal static void Call(MonoBehaviour b, string name)
		{
			var key = (b.GetType(), name);
			if (!methods.TryGetValue(key, out var method))
			{
				method = b.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
				methods[key] = method;
			}
			if (method != null) Invoke(b, method, null);
		}

		/// <summary>
		/// Calls the method of that name on every behaviour of an active object, with the value where it takes
		/// one. With require, an object that has no receiver is an error, as Unity reports it.
		/// </summary>
		internal static void Send(GameObject o, string name, object[] args, bool require)
		{
			bool received = false;
			if (o.activeInHierarchy)
			{
				foreach (var b in o.components.OfType<MonoBehaviour>().ToArray())
				{
					var method = b.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= args.Length);
					if (method == null) continue;
					received = true;
					Invoke(b, method, args.Take(method.GetParameters().Length).ToArray());
				}
			}
			if (require && !received) throw new MissingMethodException(o.name, name);
		}

		/// <summary>An exception in a script is reported and the frame goes on, as in Unity's console.</summary>
		static void Invoke(MonoBehaviour b, MethodInfo method, object[] args)
		{
			try
			{
				var result = method.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
				if (result is IEnumerator routine) Run(b, routine);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(b.GetType().Name + "." + method.Name + ": " + e);
			}
		}

		/// <summary>Runs the routine to its first yield at once; it goes on when what it yielded is due.</summary>
		internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			coroutines.Remove(c);
			try
			{
				if (!c.owner || !c.routine.MoveNext()) return;
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(c.owner.GetType().Name + " coroutine: " + e);
				return;
			}
			var wait = c.routine.Current as WaitForSeconds;
			c.due = time + (wait != null ? wait.seconds : Time.deltaTime / 2);
			coroutines.Add(c);
		}
	}
}
