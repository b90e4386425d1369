// Stand-in for the Unity engine, so that the game's scripts build and run without it. Written from
// what the scripts call: a scene of GameObjects with components, frames that call Start and Update,
// Invoke and coroutines on scaled time, box colliders for Physics.Raycast and PlayerPrefs in memory.
// Engine is the stand-in's own driver, in Unity's place: the example and the tests run frames with it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// deltaTime stays 0.02 whatever timeScale is, unlike Unity, where deltaTime is scaled by
	/// timeScale and is 0 while paused; here scaled time advances only Time.time.
	/// </summary>
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		static List<(MonoBehaviour owner, IEnumerator routine, float due)> routines = new List<(MonoBehaviour, IEnumerator, float)>();

		internal static IEnumerable<T> Live<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>();

		internal static object Call(MonoBehaviour behaviour, string methodName, object value = null)
		{
			MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
		}

		// Runs the routine to its next yield, and keeps it until the time it waits for.
		internal static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++) {
				Time.time += Time.deltaTime * Time.timeScale;
				List<MonoBehaviour> behaviours = Live<MonoBehaviour>().Where(b => b.enabled).ToList();
				foreach (MonoBehaviour b in behaviours.Where(b => !b.started).ToList()) {
					b.started = true;
					Call(b, "Start");
				}
				foreach (MonoBehaviour b in behaviours.Where(b => b != null))
					Call(b, "Update");
				foreach (var r in routines.Where(r => r.due <= Time.time).ToList()) {
					routines.Remove(r);
					if (r.owner != null)
						Step(r.owner, r.routine);
				}
			}
		}

		// Empties the scene and resets time, the loaded level and PlayerPrefs.
		public static void Clear()
		{
			foreach (GameObject o in objects.ToList())
				Object.Destroy(o);
			routines.Clear();
			PlayerPrefs.values.Clear();
			Time.time = 0;
			Time.timeScale = 1;
			Application.loadedLevel = 0;
		}
	}

	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => other is Object o && this == o;
		public override int GetHashCode() => base.GetHashCode();

		public static void Destroy(Object obj)
		{
			// The object is marked destroyed and leaves the scene at once, unlike Unity, which
			// delays actual destruction until after the current Update loop.
			obj.destroyed = true;
			if (obj is Component component)
				component.gameObject.components.Remove(component);
			else {
				GameObject gameObject = (GameObject)obj;
				gameObject.components.ForEach(c => c.destroyed = true);
				Engine.objects.Remove(gameObject);
			}
		}

		public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

		public static Object FindObjectOfType(Type type) => Engine.Live<Component>().FirstOrDefault(type.IsInstanceOfType);
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool kept;
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			// No Awake or OnEnable is called here, and Start waits for the next Engine.Frames,
			// unlike Unity, which calls Awake as soon as the script is added.
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		// Calls the named method, private ones too, on each script of this object.
		public void SendMessage(string methodName, object value)
		{
			// A method that no script has is skipped silently, unlike Unity, whose SendMessage
			// logs an error by default when nothing receives it.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				Engine.Call(b, methodName, value);
		}

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public bool enabled = true;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void Invoke(string methodName, float time) => Engine.Step(this, Later(methodName, time));
		IEnumerator Later(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Engine.Call(this, methodName);
		}

		public void StartCoroutine(string methodName) => Engine.Step(this, (IEnumerator)Engine.Call(this, methodName));
	}

	public class Transform : Component
	{
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation;

		// Setting the parent keeps the world position.
		public Transform parent {
			get => parentTransform;
			set {
				Vector3 p = position;
				parentTransform = value;
				position = p;
			}
		}
		public Vector3 position {
			// The world position is the parent's position plus the local one, ignoring the
			// parent's rotation and scale, which Unity applies.
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}
		// The stand-in's objects stand upright: up is the world's up whatever the rotation.
		public Vector3 up => new Vector3(0, 1, 0);
		public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation.eulerAngles += new Vector3(xAngle, yAngle, zAngle);
	}

	public class RectTransform : Transform { }

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public float this[int index] => index == 0 ? x : index == 1 ? y : z;
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
		public static Vector3 operator -(Vector3 a) => a * -1;
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
	}

	// Keeps the angles it is given.
	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
	}

	public static class Time
	{
		public static float time, deltaTime = 0.02f, timeScale = 1;
	}

	public enum RuntimePlatform { LinuxPlayer, IPhonePlayer }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static int loadedLevel;

		// Every object not passed to DontDestroyOnLoad goes with the old scene.
		public static void LoadLevel(int index)
		{
			loadedLevel = index;
			foreach (GameObject o in Engine.objects.Where(o => !o.kept).ToList())
				Object.Destroy(o);
		}
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key) => values.TryGetValue(key, out object v) ? (int)v : 0;
		public static void SetInt(string key, int value) => values[key] = value;
		public static string GetString(string key) => values.TryGetValue(key, out object v) ? (string)v : "";
		public static void SetString(string key, string value) => values[key] = value;
	}

	public static class Physics
	{
		// Hits the nearest enabled collider on the ray; each collider is a box of its size about its
		// object's position.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			foreach (Collider c in Engine.Live<Collider>().Where(c => c.enabled)) {
				Vector3 min = c.transform.position - c.size * 0.5f, max = min + c.size;
				// near starts at 0, so a ray that begins inside a box hits it at its origin,
				// unlike Unity, where a raycast does not detect a collider that contains its
				// origin.
				float near = 0, far = maxDistance;
				for (int a = 0; a < 3; a++) {
					if (direction[a] == 0) {
						if (origin[a] < min[a] || origin[a] > max[a])
							far = -1;
						continue;
					}
					float t1 = (min[a] - origin[a]) / direction[a], t2 = (max[a] - origin[a]) / direction[a];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far) {
					maxDistance = near;
					hitInfo = new RaycastHit { point = origin + direction * near, collider = c };
				}
			}
			return hitInfo.collider != null;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
	}

	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}
	public class BoxCollider : Collider { }
	public class MeshCollider : Collider { }
	public class Rigidbody : Component { }

	public struct ContactPoint
	{
		public Collider thisCollider, otherCollider;
	}
	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class Material { }
	public struct Bounds
	{
		public Vector3 size;
	}
	public class Renderer : Component
	{
		public Material material;
		public Bounds bounds;
	}
	public class MeshRenderer : Renderer { }

	// No sound is played; a source plays from the start until it is stopped.
	public class AudioClip { }
	public class AudioSource : Component
	{
		public bool isPlaying = true;
		public void PlayOneShot(AudioClip clip) { }
		public void Stop() => isPlaying = false;
	}

	public struct Color
	{
		public static Color yellow;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}
}
