// Stand-in for the parts of the Unity engine that the scripts call. The engine is not rebuilt:
// this holds the objects, runs the frames and keeps the input, time and settings that the start
// hands it; nothing is rendered.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	// What the start drives: the live objects, its scene builder, and one frame at a time.
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		public static System.Func<string, bool> sceneBuilder;
		public static bool quit;

		public static void Frame() {
			Time.frameCount++;
			Time.timeSinceLevelLoad += Time.deltaTime;
			// Here Awake waits for the next frame, and every Awake runs before any Start; in
			// Unity, Awake runs as soon as the component is added to an active object.
			foreach (MonoBehaviour b in Behaviours()) if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
			foreach (MonoBehaviour b in Behaviours()) if (!b.started) { b.started = true; Send(b, "Start"); }
			foreach (MonoBehaviour b in Behaviours()) Send(b, "Update");
			foreach (GameObject g in objects.ToArray()) {
				if (g.Dead) { g.gone = true; objects.Remove(g); g.transform.parent = null; continue; }
				foreach (Component c in g.components.ToArray()) if (c.doomed) { c.gone = true; g.components.Remove(c); }
			}
			string scene = Application.pending;
			Application.pending = null;
			if (scene == null || quit) return;
			List<GameObject> old = objects.FindAll(g => !g.kept);
			if (!sceneBuilder(scene)) { System.Console.Error.WriteLine("No scene named " + scene); return; }
			foreach (GameObject g in old) { g.gone = true; objects.Remove(g); }
			Application.loadedLevelName = scene;
			Time.timeSinceLevelLoad = 0;
		}

		static MonoBehaviour[] Behaviours() {
			return objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
		}

		// Calls a message by name, as the engine does; an exception is printed and the frame goes on.
		public static void Send(MonoBehaviour b, string message) {
			if (b.doomed || b.gameObject.Dead) return;
			MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try { m?.Invoke(b, null); } catch (TargetInvocationException e) { System.Console.Error.WriteLine(e.InnerException); }
		}
	}

	public class Object {
		public string name;
		internal bool doomed, gone;

		static bool Live(Object o) => !(o is null) && !o.gone && !(o is Component c && c.gameObject.gone);
		public static bool operator ==(Object a, Object b) => Live(a) ? ReferenceEquals(a, b) : !Live(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Live(o);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();

		// Takes effect at the end of the frame.
		public static void Destroy(Object o) { o.doomed = true; }
		public static void DontDestroyOnLoad(Object o) { ((o as GameObject) ?? ((Component)o).gameObject).kept = true; }
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool kept;
		public Transform transform;

		public GameObject(string name, Transform parent = null) {
			this.name = name;
			// Every object gets a RectTransform here; in Unity only UI objects have one, and
			// others get a plain Transform.
			transform = AddComponent<RectTransform>();
			transform.parent = parent;
			Engine.objects.Add(this);
		}

		internal bool Dead => doomed || (!(transform.parent is null) && transform.parent.gameObject.Dead);
		public static GameObject Find(string name) => Engine.objects.Find(g => g.name == name);
		public T AddComponent<T>() where T : Component, new() { T c = new T { gameObject = this }; components.Add(c); return c; }
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>() =>
			components.OfType<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();
		public void SendMessage(string message) { foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) Engine.Send(b, message); }
		public GUIText guiText => GetComponent<GUIText>();
		public AudioSource audio => GetComponent<AudioSource>();
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
		public GUIText guiText => GetComponent<GUIText>();
		public GUITexture guiTexture => GetComponent<GUITexture>();
		public Renderer renderer => GetComponent<Renderer>();
		public AudioSource audio => GetComponent<AudioSource>();
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;
	}

	public class Transform : Component {
		Transform p;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Transform parent {
			get { return p; }
			set { p?.children.Remove(this); p = value; value?.children.Add(this); }
		}
		public Vector3 position {
			// Only the parent's position is added; Unity also applies the parent's rotation and
			// scale.
			get { return p is null ? localPosition : p.position + localPosition; }
			set { localPosition = p is null ? value : value - p.position; }
		}
	}

	public class RectTransform : Transform { }

	public class GUIText : Component {
		public string text = "";
		public Color color = new Color(1, 1, 1, 1);
		public int fontSize;
		public TextAlignment alignment;
		public TextAnchor anchor;
	}

	public class GUITexture : Component { public Color color; }
	public class Renderer : Component { public bool enabled = true; public Material material = new Material(); }

	public class Material {
		public Color color;
		public Material() { }
		public Material(Material source) { color = source.color; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Component {
		public AudioClip clip;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public static class Application {
		public static string loadedLevelName = "";
		internal static string pending;
		public static void LoadLevel(string name) { pending = name; }
		public static void Quit() { Engine.quit = true; }
		// The renderer is not rebuilt: each capture is a blank 1x1 picture.
		public static void CaptureScreenshot(string path, int superSize) {
			File.WriteAllBytes(path, System.Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR4nGNgAAAAAgABSK+kcQAAAABJRU5ErkJggg=="));
		}
	}

	public static class Time {
		public static int captureFramerate;
		/// <summary>
		/// A fixed 0.02 s unless captureFramerate is set; in Unity, deltaTime otherwise follows the
		/// real time between frames.
		/// </summary>
		public static float deltaTime => captureFramerate > 0 ? 1f / captureFramerate : 0.02f;
		public static float timeSinceLevelLoad { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	// Set by the start for each frame: a key goes down and is held for that frame.
	public static class Input {
		public static HashSet<string> keys = new HashSet<string>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static List<Touch> touches = new List<Touch>();
		public static bool GetKey(string name) => keys.Contains(name);
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key.ToString().ToLower());
		public static bool GetButtonDown(string name) => keys.Contains(name);
		public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;
		public static float GetAxisRaw(string name) => GetAxis(name);
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int i) => touches[i];
	}

	public struct Touch { public Vector2 position; }
	/// <summary>
	/// Fixed and writable here; in Unity it is the real width of the screen or window.
	/// </summary>
	public static class Screen { public static int width = 800; }

	// Kept in memory and, once the start names a file, in that file: one key=value a line.
	public static class PlayerPrefs {
		static Dictionary<string, string> prefs = new Dictionary<string, string>();
		static string file;

		public static void Open(string path) {
			file = path;
			prefs.Clear();
			if (File.Exists(path)) foreach (string l in File.ReadAllLines(path)) prefs[l.Remove(l.IndexOf('='))] = l.Substring(l.IndexOf('=') + 1);
		}
		public static bool HasKey(string key) => prefs.ContainsKey(key);
		public static string GetString(string key) => prefs.TryGetValue(key, out string v) ? v : "";
		public static void SetString(string key, string value) {
			prefs[key] = value;
			// The whole file is rewritten on every SetString, while Unity writes PlayerPrefs to
			// disk on Save or on quit.
			if (file != null) File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 left => new Vector3(-1, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
		public static Vector3 operator /(Vector3 a, float f) => a * (1 / f);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
		public static float Distance(Vector3 a, Vector3 b) { Vector3 d = a - b; return (float)System.Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
		public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color Lerp(Color x, Color y, float t) {
			t = Mathf.Clamp01(t);
			return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
		}
		// Approximate, as in the engine, so that a fade by Lerp ends.
		public static bool operator ==(Color x, Color y) =>
			(x.r - y.r) * (x.r - y.r) + (x.g - y.g) * (x.g - y.g) + (x.b - y.b) * (x.b - y.b) + (x.a - y.a) * (x.a - y.a) < 1e-10f;
		public static bool operator !=(Color x, Color y) => !(x == y);
		public override bool Equals(object o) => o is Color c && this == c;
		public override int GetHashCode() => 0;
		public override string ToString() => $"RGBA({r:0.00}, {g:0.00}, {b:0.00}, {a:0.00})";
	}

	public static class Mathf {
		public static float Abs(float f) => System.Math.Abs(f);
		public static int RoundToInt(float f) => (int)System.Math.Round(f);
		public static float Clamp01(float f) => f < 0 ? 0 : f > 1 ? 1 : f;
	}

	public static class Random {
		static System.Random rng = new System.Random();
		public static float value => (float)rng.NextDouble();
	}

	public enum KeyCode { Space, Return, KeypadEnter, KeypadPeriod, Escape, Backspace }
	public enum TextAlignment { Left, Center, Right }
	public enum TextAnchor { MiddleLeft, MiddleCenter, MiddleRight }

	public static class Social {
		public static SocialPlatforms.ISocialPlatform Active;
		public static SocialPlatforms.ILocalUser localUser => Active.localUser;
	}
}

namespace UnityEngine.SocialPlatforms {
	public interface ISocialPlatform { ILocalUser localUser { get; } }
	public interface ILocalUser { void Authenticate(System.Action<bool> callback); }
}

namespace UnityEngine.UI {
	public class Button : Component {
		public static Button selected;
		public bool interactable = true;
		// the listeners a scene wires to the button
		public System.Action onClick;
		public void Select() { selected = this; }
	}

	public class Toggle : Component { public bool isOn; }

	public class Text : Component {
		public string text = "";
		public Color color = new Color(1, 1, 1, 1);
		public int fontSize;
	}
}
