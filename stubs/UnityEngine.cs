// Stand-in for the Unity engine, which cannot run here: a plain in-memory version of only the
// UnityEngine members that src/ and the host call. Nothing is drawn; the host builds the scenes in
// code and drives the frame loop with Application.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// False when null or destroyed, as the engine's objects test.
		public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }
		public override string ToString() { return name; }

		public static void DontDestroyOnLoad(Object target) { ((target as Component)?.gameObject ?? (GameObject)target).kept = true; }
		public static void Destroy(GameObject obj) { obj.Destroy(); }
	}

	public sealed class GameObject : Object
	{
		// Every live object, children included, for Find and the host.
		public static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public static GameObject Find(string name) { return all.Find(g => g.name == name && g.activeInHierarchy); }
		public void SetActive(bool value) { activeSelf = value; }
		public T GetComponent<T>() where T : Component { return (T)components.Find(c => c is T); }

		// Awake runs as the component is added.
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			(c as MonoBehaviour)?.Send("Awake");
			return c;
		}

		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
			{
				received |= b.Send(methodName, value);
			}
			if (!received)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		internal void Destroy()
		{
			foreach (Transform child in transform.children.ToArray())
			{
				child.gameObject.Destroy();
			}
			destroyed = true;
			components.ForEach(c => c.destroyed = true);
			all.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		// This object's and its active children's components of type T.
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			if (!gameObject.activeInHierarchy)
			{
				return new T[0];
			}
			return gameObject.components.OfType<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
		}
	}

	// Positions follow the parent without its rotation; rotations are kept as Euler angles.
	public class Transform : Component
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 eulerAngles;

		public Transform parent
		{
			get { return _parent; }
			set { _parent?.children.Remove(this); _parent = value; value?.children.Add(this); }
		}

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			Vector3 e = eulerAngles + new Vector3(xAngle, yAngle, zAngle);
			eulerAngles = new Vector3(Wrap(e.x), Wrap(e.y), Wrap(e.z));
		}

		public void Rotate(Vector3 axis, float angle) { Rotate(axis.x * angle, axis.y * angle, axis.z * angle); }
		public void Translate(Vector3 translation) { localPosition = localPosition + translation; }
		static float Wrap(float angle) { return (angle % 360f + 360f) % 360f; }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public static void print(object message) { Debug.Log(message); }
		public void Invoke(string methodName, float time) { Application.pending.Add(new Application.Pending { behaviour = this, name = methodName, due = Time.time + time }); }

		// Runs to the first yield now, then on from the frame loop.
		public void StartCoroutine(string methodName)
		{
			Application.Pending p = new Application.Pending { behaviour = this, name = methodName, routine = (IEnumerator)Method(methodName).Invoke(this, null) };
			Application.pending.Add(p);
			Application.Step(p);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Application.Pending p in Application.pending.Where(p => p.behaviour == this && p.name == methodName && p.routine != null))
			{
				p.stopped = true;
			}
		}

		MethodInfo Method(string methodName) { return GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic); }

		// Calls a method by name, if this script has it; an exception is logged, as the engine does.
		internal bool Send(string methodName, object value = null)
		{
			MethodInfo m = Method(methodName);
			if (m == null)
			{
				return false;
			}
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { value == null ? Type.Missing : Convert.ChangeType(value, ps[0].ParameterType, CultureInfo.InvariantCulture) };
			try
			{
				m.Invoke(this, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
			return true;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Application
	{
		// An Invoke (no routine) or a coroutine, due at a time.
		internal class Pending
		{
			public MonoBehaviour behaviour;
			public string name;
			public IEnumerator routine;
			public float due;
			public bool stopped;
		}

		internal static readonly List<Pending> pending = new List<Pending>();
		static string levelToLoad;
		public static string loadedLevelName;
		// Set by the host: the scene names in build order, and the builder of a scene (null for an unknown name).
		public static string[] levels = new string[0];
		public static Func<string, Action> sceneBuilder = name => null;

		// Takes effect at the end of the frame.
		public static void LoadLevel(string name) { levelToLoad = name; }
		public static void LoadLevel(int index) { LoadLevel(levels[index]); }

		internal static void Step(Pending p)
		{
			if (p.stopped || !p.routine.MoveNext())
			{
				pending.Remove(p);
				return;
			}
			p.due = Time.time + ((p.routine.Current as WaitForSeconds)?.seconds ?? 0f);
		}

		static MonoBehaviour[] Behaviours()
		{
			return GameObject.all.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
		}

		static bool Active(MonoBehaviour b) { return b && b.gameObject.activeInHierarchy; }

		static void Each(string methodName)
		{
			foreach (MonoBehaviour b in Behaviours())
			{
				if (b.started && Active(b))
				{
					b.Send(methodName);
				}
			}
		}

		// One frame: Start, Update, the Invokes and coroutines that are due, OnGUI for each GUI event,
		// then a level change that was asked for.
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (MonoBehaviour b in Behaviours())
			{
				if (!b.started && Active(b))
				{
					b.started = true;
					b.Send("Start");
				}
			}
			Each("Update");
			foreach (Pending p in pending.ToArray())
			{
				if (!p.behaviour)
				{
					pending.Remove(p);
				}
				else if (p.due <= Time.time && Active(p.behaviour))
				{
					if (p.routine == null)
					{
						pending.Remove(p);
						p.behaviour.Send(p.name);
					}
					else
					{
						Step(p);
					}
				}
			}
			// A GUI event for each input of the frame, then layout and repaint, as the engine sends them.
			List<EventType> events = new List<EventType>();
			if (Input.mouseDown)
			{
				events.Add(EventType.MouseDown);
			}
			events.AddRange(Input.down.Select(k => EventType.KeyDown));
			events.Add(EventType.Layout);
			events.Add(EventType.Repaint);
			foreach (EventType type in events)
			{
				Event.current = new Event { type = type };
				GUI.drawn.Clear();
				Each("OnGUI");
			}
			if (levelToLoad != null)
			{
				Load();
			}
		}

		// Every object not kept by DontDestroyOnLoad goes, with its children; the host builds the new scene.
		static void Load()
		{
			string name = levelToLoad;
			levelToLoad = null;
			Action build = sceneBuilder(name);
			if (build == null)
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded: it is not in the build");
				return;
			}
			foreach (GameObject g in GameObject.all.ToArray())
			{
				if (g.transform.parent == null && !g.kept)
				{
					g.Destroy();
				}
			}
			loadedLevelName = name;
			build();
		}
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
	}

	// Set by the host for each frame.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseDown;
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
	}

	public enum KeyCode { Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, UpArrow, DownArrow, RightArrow, LeftArrow, I, J, K, L }

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 800;
	}

	// Kept in memory; 0 and "" when unset.
	public static class PlayerPrefs
	{
		public static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();

		public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Mathf
	{
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 right = new Vector3(1, 0, 0);
		public static readonly Vector3 forward = new Vector3(0, 0, 1);
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public static readonly Color white = new Color { r = 1, g = 1, b = 1, a = 1 };
	}

	// Positioned by its transform as a fraction of the screen, offset by the inset in pixels.
	public class GUITexture : Component
	{
		public Rect pixelInset;

		public Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public class GUIText : Component
	{
		public string text;
		public int fontSize;
	}

	public class GUIStyle
	{
		public int fontSize;
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle();
		public GUIStyle box = new GUIStyle();
	}

	// The GUI event that OnGUI is handling.
	public class Event
	{
		public static Event current;
		public EventType type;
	}

	public enum EventType { MouseDown, KeyDown, Layout, Repaint }

	// Keeps the labels of the last OnGUI pass, for the host to show.
	public static class GUI
	{
		public static GUISkin skin;
		public static Color color;
		public static readonly List<string> drawn = new List<string>();
		public static void Label(Rect position, string text) { drawn.Add(text); }
	}

	public class Font : Object { }
	public class Camera : Component { }
	public class Material : Object { public Vector2 mainTextureOffset; }
	public class Renderer : Component { public Material material = new Material(); }

	// Stand-in for the Android phone's Java classes: each call is logged with its arguments, nothing is sent.
	public class AndroidJavaObject
	{
		readonly string className;
		public AndroidJavaObject(string className, params object[] args) { this.className = className; }
		public override string ToString() { return className; }

		public void Call(string methodName, params object[] args) { Debug.Log("Android: " + className + "." + methodName + "(" + string.Join(", ", args) + ")"); }

		// As Intent's setters do, returns the object itself.
		public T Call<T>(string methodName, params object[] args)
		{
			Call(methodName, args);
			return (T)(object)this;
		}

		// A value named after the class and the field.
		public T GetStatic<T>(string fieldName)
		{
			string value = className + "." + fieldName;
			return typeof(T) == typeof(string) ? (T)(object)value : (T)(object)new AndroidJavaObject(value);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
