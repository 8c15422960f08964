// Stand-in for the Unity engine (UnityEngine), not the engine: the called members only, and a plain
// frame loop (PlayerLoop) that the host drives. Devices show what happens through Debug.Log lines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b) || (!a && !b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		// Destroy takes effect at the end of the frame, as in the engine.
		public static void Destroy(Object o) { if (o) PlayerLoop.toDestroy.Add(o); }

		public static void DontDestroyOnLoad(Object o)
		{
			if (!o) return;
			// The stub walks up to the root and keeps it, even when given a child; in Unity this
			// call only works for root objects and warns otherwise.
			var t = o is GameObject ? ((GameObject)o).transform : ((Component)o).transform;
			while (t.parent != null) t = t.parent;
			t.gameObject.kept = true;
		}

		public static T[] FindObjectsOfType<T>()
		{
			return PlayerLoop.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		public static T FindObjectOfType<T>() { return FindObjectsOfType<T>().FirstOrDefault(); }

		public static Object FindObjectOfType(Type type)
		{
			return FindObjectsOfType<Component>().FirstOrDefault(type.IsInstanceOfType);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			// Every object gets a RectTransform here, where Unity gives a plain Transform to an
			// object that is not UI.
			transform = AddComponent<RectTransform>();
			PlayerLoop.objects.Add(this);
		}

		public Transform transform { get; private set; }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// No OnEnable or OnDisable is called here, unlike in Unity.
		/// </summary>
		public void SetActive(bool value) { active = value; }

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>()
		{
			var found = GetComponent<T>();
			foreach (var child in transform.children)
			{
				if (found != null) break;
				found = child.gameObject.GetComponentInChildren<T>();
			}
			return found;
		}

		/// <summary>
		/// Awake is not called here; in the stub it runs at the next frame just before Start, while
		/// Unity calls it during AddComponent on an active object.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public void SendMessage(string methodName, object value = null)
		{
			if (!Deliver(methodName, value)) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName)
		{
			if (!Broadcast(methodName)) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		bool Broadcast(string methodName)
		{
			var received = Deliver(methodName, null);
			foreach (var child in transform.children.ToList()) received |= child.gameObject.Broadcast(methodName);
			return received;
		}

		bool Deliver(string methodName, object value)
		{
			var received = false;
			foreach (var b in components.OfType<MonoBehaviour>().ToList()) received |= b.Call(methodName, value);
			return received;
		}

		public static GameObject Find(string name)
		{
			return PlayerLoop.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time) { PlayerLoop.After(this, time, () => Call(methodName, null), methodName); }
		public void CancelInvoke(string methodName) { PlayerLoop.Cancel(this, methodName); }

		/// <summary>
		/// The stub's routine runs up to its first yield at once, as in Unity, but a null or
		/// non-wait yield resumes in the same frame's timer pass if started before it, whereas
		/// Unity waits for the next frame; it also returns no Coroutine.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) { PlayerLoop.Step(this, routine); }

		// Calls a public or private method of this script by name, as the engine's messages do.
		internal bool Call(string methodName, object value)
		{
			var args = value == null ? new object[0] : new[] { value };
			for (var t = GetType(); t != null; t = t.BaseType)
			{
				var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length);
				if (m == null) continue;
				try { m.Invoke(this, args); }
				catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
				return true;
			}
			return false;
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent { get { return parentTransform; } }

		public Vector3 position
		{
			// Only the parents' positions are added here; the stub ignores parent rotation and
			// scale, which Unity applies.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public void SetParent(Transform p)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = p;
			if (p != null) p.children.Add(this);
		}

		public Transform GetChild(int index) { return children[index]; }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}

	/// <summary>
	/// The host's part: runs one frame at a time (Start, Update, due Invokes and coroutines, then the
	/// deferred Destroys and scene load) and builds scenes through buildScene.
	/// </summary>
	public static class PlayerLoop
	{
		public static Action<string> buildScene;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		internal static string sceneToLoad;
		static readonly List<Tuple<MonoBehaviour, double, Action, string>> timers = new List<Tuple<MonoBehaviour, double, Action, string>>();

		public static void Reset()
		{
			objects.Clear();
			toDestroy.Clear();
			timers.Clear();
			sceneToLoad = null;
			Time.now = 0;
			Input.gyro.rotationRateUnbiased = Vector3.zero;
			Input.acceleration = new Vector3(0, 0, -1);
			Input.fingers = new Vector2[0];
			Screen.width = 1080;
			Screen.height = 1920;
			Screen.orientation = ScreenOrientation.Portrait;
		}

		public static void Frame()
		{
			Time.now += Time.deltaTime;
			var live = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
			foreach (var b in live.Where(b => !b.started && b))
			{
				b.started = true;
				b.Call("Awake", null);
				b.Call("Start", null);
			}
			foreach (var b in live.Where(b => b && b.enabled && b.gameObject.activeInHierarchy)) b.Call("Update", null);

			var due = timers.Where(t => t.Item2 <= Time.now + 1e-4).OrderBy(t => t.Item2).ToList();
			foreach (var t in due)
			{
				timers.Remove(t);
				if (t.Item1) t.Item3();
			}

			foreach (var o in toDestroy.ToList()) DestroyNow(o);
			toDestroy.Clear();
			if (sceneToLoad != null)
			{
				var scene = sceneToLoad;
				sceneToLoad = null;
				foreach (var g in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) DestroyNow(g);
				Debug.Log("Scene " + scene);
				buildScene(scene);
			}
		}

		internal static void After(MonoBehaviour owner, double seconds, Action run, string methodName = null)
		{
			timers.Add(Tuple.Create(owner, Time.now + seconds, run, methodName));
		}

		internal static void Cancel(MonoBehaviour owner, string methodName)
		{
			timers.RemoveAll(t => ReferenceEquals(t.Item1, owner) && t.Item4 == methodName);
		}

		internal static void Step(MonoBehaviour owner, IEnumerator routine)
		{
			if (!routine.MoveNext()) return;
			var wait = routine.Current as WaitForSeconds;
			After(owner, wait == null ? 0 : wait.seconds, () => Step(owner, routine));
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			var g = o as GameObject;
			if (g == null)
			{
				o.destroyed = true;
				((Component)o).gameObject.components.Remove((Component)o);
				return;
			}
			foreach (var child in g.transform.children.ToList()) DestroyNow(child.gameObject);
			foreach (var b in g.components.OfType<MonoBehaviour>().Where(b => b.started)) b.Call("OnDestroy", null);
			foreach (var c in g.components) c.destroyed = true;
			g.destroyed = true;
			g.transform.SetParent(null);
			objects.Remove(g);
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static float Distance(Vector2 a, Vector2 b) { return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }

		public override string ToString() { return "(" + F(x) + ", " + F(y) + ")"; }

		internal static string F(float v) { return v.ToString("0.##", CultureInfo.InvariantCulture); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Math.Max(0f, Math.Min(1f, t));
			return a + (b - a) * t;
		}

		public override string ToString() { return "(" + Vector2.F(x) + ", " + Vector2.F(y) + ", " + Vector2.F(z) + ")"; }
	}

	/// <summary>
	/// Holds its Euler angles as they were set; no rotation maths is needed by the callers.
	/// </summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion identity { get { return new Quaternion(); } }

		public static Quaternion Euler(Vector3 euler) { return new Quaternion { eulerAngles = euler }; }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0); } }
	}

	public static class Time
	{
		internal static double now;

		/// <summary>
		/// A fixed 1/30 s per frame, whereas in Unity it varies with the real frame time.
		/// </summary>
		public static float deltaTime { get { return 1f / 30f; } }
		public static float time { get { return (float)now; } }
	}

	public class Gyroscope
	{
		public bool enabled;
		public Vector3 rotationRateUnbiased;
	}

	public struct Touch
	{
		public Vector2 position;
	}

	/// <summary>
	/// The device's sensors and screen; the host sets acceleration, the gyro's rate and the fingers.
	/// A finger on the screen also holds mouse button 0, as on a phone.
	/// </summary>
	public static class Input
	{
		public static Gyroscope gyro = new Gyroscope();
		public static Vector3 acceleration;
		public static Vector2[] fingers = new Vector2[0];

		public static int touchCount { get { return fingers.Length; } }

		public static Touch GetTouch(int index) { return new Touch { position = fingers[index] }; }

		public static bool GetMouseButton(int button) { return button == 0 && fingers.Length > 0; }
	}

	public enum ScreenOrientation { Portrait, LandscapeLeft, LandscapeRight }

	public static class Screen
	{
		public static int width = 1080;
		public static int height = 1920;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
	}

	public enum RuntimePlatform { OSXEditor, IPhonePlayer, Android }

	public static class Application
	{
		static string data, persistent;

		public static RuntimePlatform platform = RuntimePlatform.Android;

		// The archive that stands for the APK; the build puts it beside the program.
		public static string dataPath
		{
			get { return data ?? Path.Combine(AppContext.BaseDirectory, "base.apk"); }
			set { data = value; }
		}

		public static string persistentDataPath
		{
			get { return Directory.CreateDirectory(persistent ?? Path.Combine(AppContext.BaseDirectory, "persistent")).FullName; }
			set { persistent = value; }
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("ERROR: " + message); }
	}

	public static class Resources
	{
		public static void UnloadUnusedAssets() { }
	}

	/// <summary>
	/// Reads jar:file://ARCHIVE!/ENTRY out of the zip archive at once.
	/// </summary>
	public class WWW
	{
		public WWW(string url)
		{
			var parts = url.Substring("jar:file://".Length).Split('!');
			using (var zip = ZipFile.OpenRead(parts[0]))
			using (var data = new MemoryStream())
			{
				zip.GetEntry(parts[1].TrimStart('/')).Open().CopyTo(data);
				bytes = data.ToArray();
			}
		}

		/// <summary>
		/// The stub reads the whole entry in the constructor, so a request is always done; Unity
		/// loads in the background.
		/// </summary>
		public bool isDone { get { return true; } }
		public byte[] bytes { get; private set; }

		// Nothing native is held here; the engine's request frees its buffers.
		public void Dispose() { }
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static void InitState(int seed) { random = new System.Random(seed); }
		/// <summary>
		/// Here max is never returned, while Unity's float Range includes max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// Kept as KEY TAB VALUE lines in a file in persistentDataPath, read and written on each call.
	/// </summary>
	public static class PlayerPrefs
	{
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Load()
		{
			return File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
		}

		public static string GetString(string key, string defaultValue = "")
		{
			string value;
			return Load().TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			var prefs = Load();
			prefs[key] = value;
			File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "\t" + p.Value));
		}

		public static int GetInt(string key, int defaultValue = 0) { return int.Parse(GetString(key, defaultValue.ToString())); }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
	}

	public class Animator : Behaviour
	{
		public void SetInteger(string parameter, int value) { Debug.Log("Animator " + name + " " + parameter + " = " + value); }
	}

	public class Material
	{
		public int renderQueue;
	}

	public class SpriteRenderer : Component
	{
		public Material material = new Material();
	}

	public class Rigidbody : Component
	{
		public void AddForce(Vector3 force) { Debug.Log("Rigidbody " + name + " pushed by " + force); }
	}

	/// <summary>
	/// An orthographic camera five world units high from its centre to the top of the screen.
	/// </summary>
	public class Camera : Behaviour
	{
		public static Camera main { get { return FindObjectOfType<Camera>(); } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			var unit = 10f / Screen.height;
			return transform.position + new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, p.z);
		}
	}

	public class Texture : Object
	{
	}

	public struct WebCamDevice
	{
		public string name;
		public bool isFrontFacing;
	}

	/// <summary>
	/// A rear and a front camera; 16x16 until playing, then a 1280x720 feed.
	/// </summary>
	public class WebCamTexture : Texture
	{
		bool playing;

		public WebCamTexture(string deviceName = "Rear camera") { name = deviceName; }

		public static WebCamDevice[] devices
		{
			get { return new[] { new WebCamDevice { name = "Rear camera" }, new WebCamDevice { name = "Front camera", isFrontFacing = true } }; }
		}

		public float requestedFPS;
		public int width { get { return playing ? 1280 : 16; } }
		public int height { get { return playing ? 720 : 16; } }

		public void Play()
		{
			playing = true;
			Debug.Log("Camera " + name + " plays" + (requestedFPS > 0 ? " at " + requestedFPS + " fps requested" : ""));
		}
	}

	public class AudioSource : Behaviour
	{
		public void Play() { Debug.Log("AudioSource " + name + " plays"); }
		public void Stop() { Debug.Log("AudioSource " + name + " stops"); }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// Loads at the end of the frame: every object not kept is destroyed, then the host builds it.
		public static void LoadScene(string sceneName) { PlayerLoop.sceneToLoad = sceneName; }
	}
}
