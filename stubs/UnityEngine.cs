// Stand-in for the Unity engine (namespace UnityEngine): not Unity itself, only what the game's scripts call of it
// and what a host needs to build a level's objects and run its frames (the Engine class).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	// The player loop, driven by the host one frame at a time.
	public static class Engine {
		/// <summary>
		/// Unlike Unity, this stub never sends Awake, OnDisable or OnDestroy; the only messages are
		/// OnEnable, Start, FixedUpdate, Update, OnGUI and the methods named to InvokeRepeating.
		/// </summary>
		public const float Step = 0.02f;
		public static string[] levels = new string[0];
		public static Action<string> build;
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly List<(Rect rect, Texture texture)> drawn = new List<(Rect, Texture)>();
		public static string url;
		public static bool quit;
		public static int loads;
		internal static string next;
		internal static AsyncOperation loading;
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static bool building;
		static int frame;
		static double due;

		internal class Routine { public MonoBehaviour owner; public IEnumerator it; public int frame; public double wake; }
		internal class Invocation { public MonoBehaviour owner; public string method; public double next, rate; }

		public static void Reset() {
			Clear();
			url = null; quit = false; loading = null;
			Time.now = 0; Time.timeScale = 1; due = 0;
			Input.keys.Clear(); Input.touches = new Touch[0]; Input.mouseDown = Input.mouseUp = false;
		}

		static void Clear() {
			foreach (var o in objects) Kill(o);
			objects.Clear(); routines.Clear(); invokes.Clear(); doomed.Clear(); drawn.Clear();
			next = null;
		}

		// Destroys the level's objects and builds the level asked for, by name.
		public static void Load(string level) {
			Clear();
			loads++;
			Application.loadedLevelName = level;
			Application.loadedLevel = Array.IndexOf(levels, level);
			if (loading != null) { loading.isDone = true; loading.progress = 1; loading = null; }
			building = true;
			build(level);
			building = false;
			foreach (var b in Scripts()) Call(b, "OnEnable");
		}

		public static void Frame() {
			frame++;
			Time.now += Step * Time.timeScale;
			due += Step * Time.timeScale;
			for (; due >= Step * 0.999; due -= Step) {
				Starts();
				Send("FixedUpdate");
				foreach (var o in Live()) { var body = o.GetComponent<Rigidbody>(); if (body) body.Simulate(Step); }
			}
			Starts();
			Send("Update");
			foreach (var v in invokes.ToArray())
				while (invokes.Contains(v) && v.next <= Time.now) { v.next += v.rate; Call(v.owner, v.method); }
			foreach (var r in routines.ToArray()) {
				if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (r.frame < frame && r.wake <= Time.now + 1e-6) Resume(r);
			}
			drawn.Clear();
			Send("OnGUI");
			Input.lastKeys.Clear();
			Input.lastKeys.UnionWith(Input.keys);
			foreach (var o in doomed) { Kill(o); objects.Remove(o); }
			doomed.Clear();
			invokes.RemoveAll(v => !v.owner);
			if (next != null) Load(next);
		}

		static void Kill(GameObject o) {
			o.destroyed = true;
			foreach (var c in o.components) c.destroyed = true;
		}

		static IEnumerable<GameObject> Live() {
			return objects.ToArray().Where(o => !o.destroyed && o.activeInHierarchy);
		}

		static IEnumerable<MonoBehaviour> Scripts() {
			return Live().SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray());
		}

		static void Starts() {
			foreach (var b in Scripts()) if (!b.started) { b.started = true; Call(b, "Start"); }
		}

		static void Send(string message) {
			foreach (var b in Scripts()) if (b.started) Call(b, message);
		}

		// Messages are found by name, public or private, as Unity does.
		static void Call(MonoBehaviour b, string message) {
			var key = (b.GetType(), message);
			if (!messages.TryGetValue(key, out var m))
				messages[key] = m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m != null) m.Invoke(b, null);
		}

		// OnEnable for an object that becomes active and for its active children.
		internal static void Enable(GameObject g) {
			if (building || !g.activeInHierarchy) return;
			foreach (var b in Scripts()) if (Under(b.gameObject, g)) Call(b, "OnEnable");
		}

		static bool Under(GameObject o, GameObject g) {
			for (var t = o.transform; t != null; t = t.parent) if (t.gameObject == g) return true;
			return false;
		}

		internal static Coroutine Run(MonoBehaviour owner, IEnumerator it) {
			var r = new Routine { owner = owner, it = it };
			routines.Add(r);
			Resume(r);
			return new Coroutine();
		}

		static void Resume(Routine r) {
			if (!r.it.MoveNext()) { routines.Remove(r); return; }
			r.frame = frame;
			// Any yielded value other than WaitForSeconds, including a Coroutine, waits just one
			// frame here, unlike Unity, which waits for a yielded coroutine to finish.
			var wait = r.it.Current as WaitForSeconds;
			r.wake = Time.now + (wait == null ? 0 : wait.seconds);
		}
	}

	public class Object {
		/// <summary>
		/// A component's name is its own field, which stays null unless set, unlike Unity, where it
		/// is the name of its GameObject.
		/// </summary>
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		// A copy of a GameObject with a copy of each component, made at the place given.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// Only a GameObject can be copied here, and its children are left out, unlike Unity,
			// which copies any Object and copies a GameObject with its whole hierarchy.
			var g = (GameObject)original;
			var copy = new GameObject(g.name + "(Clone)") { tag = g.tag };
			copy.components.Clear();
			foreach (var c in g.components) copy.components.Add(c.Copy(copy));
			copy.transform.parent = null;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.active = g.activeSelf;
			Engine.Enable(copy);
			return copy;
		}

		// Done at the end of the frame.
		public static void Destroy(Object o) { Engine.doomed.Add((GameObject)o); }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal bool active = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name = "GameObject") {
			this.name = name;
			components.Add(new Transform { gameObject = this });
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) {
			if (active == value) return;
			active = value;
			if (value) Engine.Enable(this);
			else Engine.routines.RemoveAll(r => r.owner.gameObject == this);
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		// A Transform that is added, such as a RectTransform, takes the place of the object's transform.
		public Component AddComponent(Type type) {
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			if (c is Transform t) { t.parent = transform.parent; components[0] = t; }
			else components.Add(c);
			return c;
		}

		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.objects.Where(o => o.tag == tag && !o.destroyed && o.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		internal Component Copy(GameObject owner) {
			var c = (Component)MemberwiseClone();
			c.gameObject = owner;
			if (c is MonoBehaviour b) b.started = false;
			return c;
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.Run(this, routine); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, next = Time.now + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(v => v.owner == this && v.method == methodName); }
	}

	public class Coroutine { }

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// Loading is done at the end of the frame: until then the level waits, loaded, to be switched to.
	public class AsyncOperation {
		public bool isDone;
		public float progress = 0.9f;
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		/// <summary>
		/// The local position and rotation are the world ones here whatever the parent is, unlike
		/// Unity, where they are relative to the parent.
		/// </summary>
		public Vector3 localPosition { get { return position; } set { position = value; } }
		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }
		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }

		public void Translate(Vector3 v) { position += rotation * v; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Rotate(float x, float y, float z) { rotation = rotation * Quaternion.Euler(x, y, z); }

		public void LookAt(Vector3 target) {
			var d = target - position;
			rotation = Quaternion.Euler(-Mathf.Atan2(d.y, Mathf.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg, Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
		}
	}

	// The transform of a UI object.
	public class RectTransform : Transform {
		public Vector2 anchoredPosition {
			get { return new Vector2(position.x, position.y); }
			set { position = new Vector3(value.x, value.y, position.z); }
		}
	}

	// A plain integrator with no collisions: forces in the body's own axes, unit mass and inertia.
	public class Rigidbody : Component {
		public bool useGravity = true;
		public Vector3 velocity, angularVelocity;
		Vector3 force, torque;

		public void AddRelativeForce(Vector3 f) { force += transform.rotation * f; }
		public void AddRelativeTorque(Vector3 t) { torque += transform.rotation * t; }

		internal void Simulate(float dt) {
			velocity += (force + (useGravity ? new Vector3(0, -9.81f, 0) : new Vector3())) * dt;
			angularVelocity += torque * dt;
			if (angularVelocity.magnitude > 7) angularVelocity = angularVelocity.normalized * 7;
			transform.position += velocity * dt;
			transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
			force = torque = new Vector3();
		}
	}

	public class Camera : Component {
		public float fieldOfView = 60;

		public static Camera main {
			get { var g = GameObject.FindGameObjectWithTag("MainCamera"); return g ? g.GetComponent<Camera>() : null; }
		}

		public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }

		public Vector3 WorldToScreenPoint(Vector3 p) {
			var l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float f = Screen.height / 2f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			return new Vector3(Screen.width / 2f + l.x / l.z * f, Screen.height / 2f + l.y / l.z * f, l.z);
		}
	}

	public class Texture : Object {
		public int width, height;
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class AudioSource : Component {
		public AudioClip clip;
		/// <summary>
		/// Nothing is played here, unlike Unity, which plays the clip.
		/// </summary>
		public void Play() { }
	}

	public static class GUI {
		/// <summary>
		/// The texture is only recorded in Engine.drawn and is drawn nowhere.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image) { Engine.drawn.Add((position, image)); }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Time {
		internal static double now;
		public static float time { get { return (float)now; } }
		public static float timeScale = 1;
	}

	public static class Screen {
		/// <summary>
		/// The size is fixed and any code can set it, unlike Unity, where it is the real screen's
		/// size and is read-only.
		/// </summary>
		public static int width = 800, height = 480;
	}

	public enum KeyCode { Escape }
	public enum TouchPhase { Began, Moved, Ended, Canceled }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	// Set by the host for a frame; lastKeys, the keys held in the frame before, by the engine.
	public static class Input {
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();
		public static bool mouseDown, mouseUp;
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !lastKeys.Contains(key); }
		/// <summary>
		/// Only button 0 is known here, so any other button reads as not pressed, unlike Unity.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
	}

	// In memory for the run.
	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		static readonly Dictionary<string, string> strings = new Dictionary<string, string>();

		public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out var v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return strings.TryGetValue(key, out var v) ? v : defaultValue; }
		public static void SetString(string key, string value) { strings[key] = value; }
		public static void DeleteAll() { ints.Clear(); strings.Clear(); }
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(int index) { Engine.next = Engine.levels[index]; }
		public static void LoadLevel(string name) { Engine.next = name; }
		public static AsyncOperation LoadLevelAsync(string name) { LoadLevel(name); return Engine.loading = new AsyncOperation(); }
		public static void OpenURL(string url) { Engine.url = url; }
		public static void Quit() { Engine.quit = true; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	// There is no phone.
	public static class Handheld {
		public static void Vibrate() { }
	}

	public static class Random {
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}
}

namespace UnityEngine.EventSystems { }
