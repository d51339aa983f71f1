// Stand-in for the Unity engine (UnityEngine), which can't be had here and is not rebuilt: only the
// members that src/ and the example call, a frame loop (Engine) and box physics (Physics).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 down => new Vector3(0, -1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);

		public static implicit operator Vector3 (Vector2 v) => new Vector3(v.x, v.y, 0);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);

		public override string ToString () => "(" + x + ", " + y + ", " + z + ")";
	}

	/// <summary>Kept as Euler angles; rotation takes no part in the stand-in.</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion identity => new Quaternion();

		public static Quaternion Euler (float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
	}

	public static class Mathf
	{
		public const float PI = (float) Math.PI;

		public static float Sin (float f) => (float) Math.Sin(f);

		public static float Round (float f) => (float) Math.Round(f);
	}

	public static class Random
	{
		static System.Random generator = new System.Random(0);

		public static int seed { set { generator = new System.Random(value); } }

		/// <summary>The upper bound is excluded, as in Unity's int overload.</summary>
		public static int Range (int min, int max) => max <= min ? min : generator.Next(min, max);
	}

	/// <summary>Set by the host.</summary>
	public static class Screen
	{
		public static int width, height;
	}

	public static class Time
	{
		/// <summary>One fixed step runs each frame.</summary>
		public static float deltaTime = 0.02f;
	}

	public static class Input
	{
		/// <summary>Set by the host for the frame in which Fire1 goes down.</summary>
		public static bool fire1Down;

		public static bool GetButtonDown (string buttonName) => buttonName == "Fire1" && fire1Down;
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine(message);
	}

	/// <summary>No browser here: the URL is logged.</summary>
	public static class Application
	{
		public static void OpenURL (string url) => Debug.Log("Application.OpenURL: " + url);
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load (string path) => assets.TryGetValue(path, out Object asset) ? asset : null;

		/// <summary>Registers an asset; a GameObject given here leaves the scene and becomes a prefab.</summary>
		public static void Add (string path, Object asset)
		{
			if (asset is GameObject prefab) foreach (GameObject o in prefab.Tree()) Engine.objects.Remove(o);
			assets[path] = asset;
		}

		internal static void Clear () => assets.Clear();
	}

	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static implicit operator bool (Object o) => o is not null && !o.destroyed;

		/// <summary>Copies a prefab with its children and components, named NAME(Clone).</summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = ((GameObject) original).Copy(null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.localRotation = rotation;
			if (Engine.loaded && copy.activeInHierarchy) Engine.Enable(copy);
			return copy;
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy (Object obj) => Engine.destroyQueue.Add((GameObject) obj);
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		public string tag;
		public Transform transform;

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public Collider collider => (Collider) GetComponent(typeof(Collider));

		public Component GetComponent (Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		public Component AddComponent (Type type)
		{
			Component component = (Component) Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if (Engine.loaded && activeInHierarchy && component is MonoBehaviour behaviour) Engine.Enable(behaviour);
			return component;
		}

		public T AddComponent<T> () where T : Component => (T) AddComponent(typeof(T));

		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!Engine.loaded || was == activeInHierarchy) return;
			if (value) Engine.Enable(this); else Engine.Disable(this);
		}

		/// <summary>Sends a message, found by name whether public or not, to each script on the object.</summary>
		public void SendMessage (string methodName, object value = null)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList()) Engine.Send(behaviour, methodName, value);
		}

		/// <summary>Active objects only, by name or by path A/B.</summary>
		public static GameObject Find (string path)
		{
			string[] names = path.Split('/');
			return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.HasPath(names));
		}

		bool HasPath (string[] names)
		{
			Transform t = transform;
			for (int i = names.Length - 1; i >= 0; i--, t = t.parent)
			{
				if (t == null || t.gameObject.name != names[i]) return false;
			}
			return true;
		}

		internal void MarkDestroyed ()
		{
			destroyed = true;
			foreach (Component c in components) c.destroyed = true;
		}

		internal IEnumerable<GameObject> Tree () => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));

		internal GameObject Copy (Transform parent)
		{
			GameObject copy = new GameObject(name) { activeSelf = activeSelf, tag = tag };
			copy.components.Clear();
			foreach (Component component in components)
			{
				Component c = component.CopyTo(copy);
				if (c is Transform t) copy.transform = t;
			}
			copy.transform.children = new List<Transform>();
			copy.transform.Attach(parent);
			foreach (Transform child in transform.children) child.gameObject.Copy(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => (Rigidbody) gameObject.GetComponent(typeof(Rigidbody));
		public Collider collider => gameObject.collider;
		public Renderer renderer => (Renderer) gameObject.GetComponent(typeof(Renderer));

		internal Component CopyTo (GameObject owner)
		{
			Component copy = (Component) MemberwiseClone();
			copy.gameObject = owner;
			owner.components.Add(copy);
			return copy;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public static void print (object message) => Debug.Log(message);
	}

	/// <summary>Its world position is its parent's plus its local one; parent scale and rotation are ignored.</summary>
	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation;

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		/// <summary>Setting it keeps the world position.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				Attach(value);
				position = world;
			}
		}

		internal void Attach (Transform newParent)
		{
			parentTransform = newParent;
			newParent?.children.Add(this);
		}

		public void Translate (float x, float y, float z) => position = position + new Vector3(x, y, z);
	}

	public class Camera : Component
	{
		/// <summary>The camera tagged MainCamera.</summary>
		public static Camera main => (Camera) Engine.objects.FirstOrDefault(o => o.tag == "MainCamera" && o.activeInHierarchy)?.GetComponent(typeof(Camera));
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class AudioClip : Object
	{
	}

	/// <summary>No speaker here: what would be played is logged.</summary>
	public class AudioSource : Component
	{
		public float pitch = 1;

		public void PlayOneShot (AudioClip clip, float volumeScale) => Debug.Log("AudioSource: " + clip.name + " volume " + volumeScale + " pitch " + pitch);
	}

	public enum ForceMode { Acceleration }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		internal Vector3 acceleration;
		internal List<Collider> contacts = new List<Collider>();

		/// <summary>Only ForceMode.Acceleration is called: the force is an acceleration.</summary>
		public void AddForce (Vector3 force, ForceMode mode) => acceleration = acceleration + force;
	}

	/// <summary>A box of the transform's localScale around its position.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal Vector3 half => new Vector3(Math.Abs(transform.localScale.x), Math.Abs(transform.localScale.y), 0) * 0.5f;

		internal bool Overlaps (Collider other)
		{
			Vector3 d = transform.position - other.transform.position;
			return Math.Abs(d.x) <= half.x + other.half.x + 0.01f && Math.Abs(d.y) <= half.y + other.half.y + 0.01f;
		}

		/// <summary>How far along the ray it enters the box; negative when it does not, or starts inside.</summary>
		internal float Enter (Vector3 origin, Vector3 direction)
		{
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			Vector3 p = transform.position;
			if (!Slab(origin.x, direction.x, p.x, half.x, ref near, ref far)) return -1;
			if (!Slab(origin.y, direction.y, p.y, half.y, ref near, ref far)) return -1;
			return near <= far ? near : -1;
		}

		static bool Slab (float origin, float direction, float centre, float half, ref float near, ref float far)
		{
			if (direction == 0) return Math.Abs(origin - centre) <= half;
			float t1 = (centre - half - origin) / direction, t2 = (centre + half - origin) / direction;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return true;
		}
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		/// <summary>The nearest enabled collider that the ray enters within its length.</summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			float nearest = float.PositiveInfinity;
			foreach (Collider c in Colliders())
			{
				float t = c.Enter(origin, direction);
				if (t < 0 || t > distance || t >= nearest) continue;
				nearest = t;
				hitInfo.transform = c.transform;
			}
			return hitInfo.transform != null;
		}

		static List<Collider> Colliders () => Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.collider).Where(c => c != null && c.enabled).ToList();

		/// <summary>
		/// Moves each body, then, for each collider that its own first overlaps: OnTriggerEnter to both
		/// when either is a trigger, else OnCollisionEnter to both; a falling body rests on a solid top.
		/// </summary>
		internal static void Simulate (float dt)
		{
			List<Collider> colliders = Colliders();
			foreach (Rigidbody body in Engine.Live<Rigidbody>())
			{
				body.velocity = body.velocity + body.acceleration * dt;
				body.acceleration = Vector3.zero;
				Transform t = body.transform;
				Collider own = body.collider;
				float lastBottom = t.position.y - (own == null ? 0 : own.half.y);
				t.position = t.position + body.velocity * dt;
				if (!colliders.Contains(own)) continue;
				List<Collider> touching = new List<Collider>();
				foreach (Collider other in colliders)
				{
					if (other == own || !own.Overlaps(other)) continue;
					touching.Add(other);
					bool trigger = own.isTrigger || other.isTrigger;
					float top = other.transform.position.y + other.half.y;
					if (!trigger && body.velocity.y <= 0 && lastBottom >= top - 0.01f)
					{
						t.position = new Vector3(t.position.x, top + own.half.y, t.position.z);
						body.velocity.y = 0;
					}
					if (body.contacts.Contains(other)) continue;
					if (trigger)
					{
						own.gameObject.SendMessage("OnTriggerEnter", other);
						other.gameObject.SendMessage("OnTriggerEnter", own);
					}
					else
					{
						own.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = other.gameObject });
						other.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = own.gameObject });
					}
				}
				body.contacts = touching;
			}
		}
	}

	/// <summary>
	/// The host's side of the stand-in, which Unity's player would do: the scene's objects, its load,
	/// and the frame loop (one fixed step of FixedUpdate and physics, then Update, then the Destroys).
	/// </summary>
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static int frameCount;
		internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
		internal static bool loaded;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Empties the scene and the assets before a new scene is built.</summary>
		public static void Clear ()
		{
			foreach (GameObject o in objects) o.MarkDestroyed();
			objects.Clear();
			destroyQueue.Clear();
			Resources.Clear();
			loaded = false;
			frameCount = 0;
		}

		/// <summary>Awake and OnEnable to every active object built so far.</summary>
		public static void Load ()
		{
			loaded = true;
			foreach (GameObject o in objects.Where(o => o.transform.parent == null).ToList()) if (o.activeInHierarchy) Enable(o);
		}

		public static void Frame ()
		{
			Broadcast("FixedUpdate");
			Physics.Simulate(Time.deltaTime);
			Broadcast("Update");
			while (destroyQueue.Count > 0)
			{
				GameObject o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				if (o.destroyed) continue;
				if (o.activeInHierarchy) Disable(o);
				o.transform.parent?.children.Remove(o.transform);
				foreach (GameObject part in o.Tree().ToList())
				{
					objects.Remove(part);
					part.MarkDestroyed();
				}
			}
			frameCount++;
		}

		internal static List<T> Live<T> () where T : Component => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

		/// <summary>Start to the scripts not yet started, then the message to each script still active.</summary>
		static void Broadcast (string message)
		{
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
			{
				if (b.started) continue;
				b.started = true;
				Send(b, "Start");
			}
			foreach (MonoBehaviour b in Live<MonoBehaviour>()) if (b.gameObject.activeInHierarchy) Send(b, message);
		}

		internal static void Enable (MonoBehaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake");
			}
			Send(b, "OnEnable");
		}

		internal static void Enable (GameObject o)
		{
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList()) Enable(b);
			foreach (Transform child in o.transform.children.ToList()) if (child.gameObject.activeSelf) Enable(child.gameObject);
		}

		internal static void Disable (GameObject o)
		{
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList()) Send(b, "OnDisable");
			foreach (Transform child in o.transform.children.ToList()) if (child.gameObject.activeSelf) Disable(child.gameObject);
		}

		internal static void Send (MonoBehaviour b, string message, object value = null)
		{
			(Type, string) key = (b.GetType(), message);
			if (!methods.TryGetValue(key, out MethodInfo method))
			{
				methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			object[] args = method?.GetParameters().Length == 1 ? new[] { value } : null;
			method?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}
}
