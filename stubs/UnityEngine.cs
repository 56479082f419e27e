// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only
// the members the scripts call, with the behaviour they rely on (active flags, messages by name,
// coroutines on scaled time, end-of-frame Destroy and scene loads, PlayerPrefs). No rendering,
// physics or sound output. Engine.Run is the host's frame loop; Engine.Builders builds each scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SocialPlatforms { }
namespace UnityEngine.Advertisements { }

namespace UnityEngine
{
	public static class Engine
	{
		public const float Step = 0.02f;
		public static readonly Dictionary<int, Action> Builders = new Dictionary<int, Action>();
		public static readonly List<GameObject> Roots = new List<GameObject>();
		internal static bool building;
		internal static int frame, sceneIndex, pendingScene = -1;
		internal static double now;
		internal static readonly List<Object> doomed = new List<Object>();
		internal static readonly List<Routine> routines = new List<Routine>();

		/// <summary>Advances game time by the given seconds, one frame at a time (at least one
		/// frame); the keys given are down in the first frame.</summary>
		public static void Run(float seconds, params KeyCode[] keys)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / Step));
			for (int f = 0; f < frames; f++)
			{
				if (f == 0) foreach (var k in keys) Input.down.Add(k);
				Frame();
				Input.down.Clear();
			}
		}

		static void Frame()
		{
			frame++;
			// FixedUpdate runs once per frame here, with the frame's scaled step, just before
			// Update; Unity calls it on its own fixed timestep, zero or several times per frame.
			Time.deltaTime = Step * Time.timeScale;
			now += Time.deltaTime;
			foreach (var mb in Live()) if (mb.live && !mb.started) { mb.started = true; mb.Send("Start"); }
			foreach (var name in new[] { "FixedUpdate", "Update" })
				foreach (var mb in Live()) if (mb.live) mb.Send(name);
			foreach (var r in routines.ToArray())
				if (routines.Contains(r) && r.frame < frame && now + 1e-4 >= r.until) r.MoveNext();
			foreach (var mb in Live()) if (mb.live) mb.Send("LateUpdate");
			EndOfFrame();
		}

		internal static void EndOfFrame()
		{
			while (doomed.Count > 0)
			{
				var o = doomed[0];
				doomed.RemoveAt(0);
				DestroyNow(o);
			}
			if (pendingScene < 0) return;
			int n = pendingScene;
			pendingScene = -1;
			foreach (var go in Roots.ToArray()) if (!go.keep) DestroyNow(go);
			RenderSettings.fogDensity = RenderSettings.sceneFogDensity;
			building = true;
			try { Builders[n](); } finally { building = false; }
			sceneIndex = n;
			Console.WriteLine("[Scene] loaded build index " + n);
			foreach (var go in Roots.ToArray()) Refresh(go);
		}

		static List<MonoBehaviour> Live()
		{
			var list = new List<MonoBehaviour>();
			foreach (var go in Roots.ToArray()) Collect(go, list);
			return list;
		}

		static void Collect(GameObject go, List<MonoBehaviour> list)
		{
			if (!go.activeSelf) return;
			list.AddRange(go.components.OfType<MonoBehaviour>().Where(m => m.live));
			foreach (var t in go.transform.children.ToArray()) Collect(t.gameObject, list);
		}

		/// <summary>Brings each behaviour of the subtree in line with its object's active state.</summary>
		internal static void Refresh(GameObject go)
		{
			if (building || go.destroyed) return;
			foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray()) mb.Settle();
			foreach (var t in go.transform.children.ToArray()) Refresh(t.gameObject);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				go.active = false;
				Refresh(go);
				MarkDestroyed(go);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				Roots.Remove(go);
			}
			else if (o is Component c)
			{
				c.destroyed = true;
				if (c is MonoBehaviour mb) mb.Settle();
				c.gameObject.components.Remove(c);
			}
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (var c in go.components) c.destroyed = true;
			foreach (var t in go.transform.children) MarkDestroyed(t.gameObject);
		}
	}

	internal class Routine
	{
		public MonoBehaviour owner;
		public IEnumerator body;
		public double until;
		public int frame;

		public void MoveNext()
		{
			bool more;
			try { more = body.MoveNext(); }
			catch (Exception e) { Console.WriteLine("[Exception] " + (e.InnerException ?? e).Message); more = false; }
			if (!more) { Engine.routines.Remove(this); return; }
			frame = Engine.frame;
			until = Engine.now + (body.Current is WaitForSeconds w ? w.seconds : 0);
		}
	}

	public class Object
	{
		string objectName;
		internal bool destroyed;

		/// <summary>A component's name is its object's name.</summary>
		public string name
		{
			get { return this is Component c ? c.gameObject.name : objectName; }
			set { if (this is Component c) c.gameObject.name = value; else objectName = value; }
		}

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool aGone = !a, bGone = !b;
			return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static void Destroy(Object o) { if (o) Engine.doomed.Add(o); }

		public static void DontDestroyOnLoad(Object o)
		{
			(o as GameObject ?? ((Component)o).gameObject).keep = true;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			bool was = Engine.building;
			Engine.building = true;
			GameObject copy = Clone((GameObject)original, null);
			Engine.building = was;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Refresh(copy);
			return copy;
		}

		static GameObject Clone(GameObject src, Transform parent)
		{
			var go = new GameObject(parent == null ? src.name + "(Clone)" : src.name, src.transform.GetType());
			go.tag = src.tag;
			go.active = src.active;
			go.transform.parent = parent;
			go.transform.position = src.transform.position;
			go.transform.rotation = src.transform.rotation;
			go.transform.localPosition = src.transform.localPosition;
			foreach (var c in src.components.Where(c => !(c is Transform)))
			{
				// Each component is a shallow memberwise copy, so fields that point at objects
				// inside the source hierarchy still point at the source; Unity's Instantiate
				// remaps such references to the matching objects of the copy.
				var copy = c.Clone();
				copy.gameObject = go;
				go.components.Add(copy);
			}
			foreach (var t in src.transform.children) Clone(t.gameObject, go.transform);
			return go;
		}

		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, keep;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.Roots.Add(this);
			foreach (var t in types.Where(t => !typeof(Transform).IsAssignableFrom(t))) AddComponent(t);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Engine.Refresh(this);
		}

		public bool CompareTag(string t) { return tag == t; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Engine.Refresh(this);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (var c in components) if (c is T t) return t;
			return default(T);
		}

		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy) return default(T);
			T own = GetComponent<T>();
			if (own != null) return own;
			foreach (var t in transform.children)
			{
				T found = t.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		/// <summary>Calls the named method, public or private, on every MonoBehaviour of this
		/// object.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (var mb in components.OfType<MonoBehaviour>().ToArray()) received |= mb.Send(methodName, value);
			if (!received) Console.WriteLine("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public bool CompareTag(string t) { return gameObject.CompareTag(t); }
		internal virtual Component Clone() { return (Component)MemberwiseClone(); }
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		/// <summary>
		/// position and localPosition are separate fields that never follow each other or the
		/// parent; in Unity setting one moves the other, and moving a parent moves its children.
		/// </summary>
		public Vector3 position;
		public Vector3 localPosition;
		public Quaternion rotation;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				else Engine.Roots.Remove(gameObject);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				else Engine.Roots.Add(gameObject);
				Engine.Refresh(gameObject);
			}
		}

		public Transform root { get { return parent == null ? this : parent.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation.eulerAngles = value; } }
		public void Rotate(Vector3 eulers) { eulerAngles = eulerAngles + eulers; }

		public void LookAt(Vector3 target)
		{
			Vector3 d = target - position;
			double flat = Math.Sqrt(d.x * d.x + d.z * d.z);
			eulerAngles = new Vector3((float)(-Math.Atan2(d.y, flat) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
		}
	}

	public class RectTransform : Transform { }

	public class Behaviour : Component
	{
		bool on = true;
		public bool enabled
		{
			get { return on; }
			set
			{
				on = value;
				if (this is MonoBehaviour mb) mb.Settle();
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Awake once when its object is first active; OnEnable while the object is active
		/// and this enabled, OnDisable when either ends; its coroutines end with its object.</summary>
		internal void Settle()
		{
			if (Engine.building) return;
			if (gameObject.activeInHierarchy && !destroyed && !awoken) { awoken = true; Send("Awake"); }
			bool on = gameObject.activeInHierarchy && !destroyed;
			if (on && enabled != live) { live = enabled; Send(live ? "OnEnable" : "OnDisable"); }
			else if (!on && live) { live = false; Send("OnDisable"); }
			if (!on) Engine.routines.RemoveAll(r => r.owner == this);
		}

		internal bool Send(string message, object value = null)
		{
			var key = (GetType(), message);
			if (!methods.TryGetValue(key, out var m))
				methods[key] = m = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(x => x.Name == message && x.GetParameters().Length <= 1);
			if (m == null) return false;
			var ps = m.GetParameters();
			object arg = ps.Length == 0 ? null : value is IConvertible && !ps[0].ParameterType.IsInstanceOfType(value) ? Convert.ChangeType(value, ps[0].ParameterType) : value;
			try { m.Invoke(this, ps.Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Console.WriteLine("[Exception] " + e.InnerException); }
			return true;
		}

		internal override Component Clone()
		{
			var c = (MonoBehaviour)base.Clone();
			c.awoken = c.live = c.started = false;
			return c;
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Console.WriteLine("Coroutine couldn't be started because the game object '" + gameObject.name + "' is inactive!");
				return null;
			}
			var r = new Routine { owner = this, body = routine };
			Engine.routines.Add(r);
			r.MoveNext();
			return new Coroutine();
		}

		public void StopCoroutine(IEnumerator routine) { Engine.routines.RemoveAll(r => r.body == routine); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class Coroutine { }

	public class WaitForSeconds
	{
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator *(Vector3 v, float f) { return new Vector3(v.x * f, v.y * f, v.z * f); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		/// <summary>
		/// Formats each part with the float's default formatting in the current culture; Unity
		/// rounds each to a fixed number of decimals.
		/// </summary>
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color black { get { return new Color { a = 1 }; } }
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime;
	}

	/// <summary>
	/// Only Escape exists here; Unity's KeyCode lists every key.
	/// </summary>
	public enum KeyCode { Escape }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
	}

	public static class Random
	{
		static readonly System.Random rng = new System.Random();
		public static int Range(int min, int max) { return rng.Next(min, max); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		/// <summary>
		/// Prints the address instead of opening it, unlike Unity.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("[OpenURL] " + url); }
	}

	public static class Screen
	{
		/// <summary>
		/// Does nothing here; Unity changes the screen resolution.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen) { }
	}

	public enum FullScreenMovieControlMode { CancelOnInput }

	public static class Handheld
	{
		public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) { Console.WriteLine("[Movie] " + path); }
		/// <summary>
		/// Does nothing here; Unity vibrates the handheld device.
		/// </summary>
		public static void Vibrate() { }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live in memory for this run only; Unity writes them to disk so they survive a
		/// restart.
		/// </summary>
		static readonly Dictionary<string, object> store = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { return store.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return store.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return store.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { store[key] = value; }
		public static void SetFloat(string key, float value) { store[key] = value; }
		public static void SetString(string key, string value) { store[key] = value; }
		public static void DeleteKey(string key) { store.Remove(key); }
		public static void DeleteAll() { store.Clear(); }
	}

	public static class QualitySettings
	{
		static int level;
		public static int vSyncCount;
		public static int antiAliasing;
		/// <summary>
		/// Only remembers the index; Unity applies that level's settings.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
		public static int GetQualityLevel() { return level; }
	}

	public static class RenderSettings
	{
		/// <summary>The engine's default, which every scene of the example keeps; a load puts it back.</summary>
		internal const float sceneFogDensity = 0.01f;
		public static float fogDensity = sceneFogDensity;
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeFieldAttribute : Attribute { }

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class Animator : Behaviour
	{
		/// <summary>Each parameter the scripts have set, by name.</summary>
		public Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out var v) && v; }

		internal override Component Clone()
		{
			var c = (Animator)base.Clone();
			c.bools = new Dictionary<string, bool>(bools);
			return c;
		}
	}

	public class Animation : Behaviour
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public class Sprite : Object { }

	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera }

	public class Canvas : Behaviour
	{
		public RenderMode renderMode;
		public float planeDistance;
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text = ""; }
	public class Slider : Behaviour
	{
		float current;
		public readonly SliderEvent onValueChanged = new SliderEvent();
		/// <summary>
		/// The setter neither clamps nor rounds, so a value of 5 stays 5; Unity's Slider clamps to
		/// its min and max (0 to 1 by default) before firing onValueChanged.
		/// </summary>
		public float value { get { return current; } set { if (current == value) return; current = value; onValueChanged.Invoke(value); } }

		public class SliderEvent
		{
			Action<float> calls;
			public void AddListener(Action<float> call) { calls += call; }
			public void Invoke(float value) { if (calls != null) calls(value); }
		}
	}
	public class Button : Behaviour { public bool interactable = true; }

	public class Image : Behaviour
	{
		public Sprite sprite;
		public void SetNativeSize() { }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
	}

	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) { Engine.pendingScene = sceneBuildIndex; }
		public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.sceneIndex }; }
	}
}
