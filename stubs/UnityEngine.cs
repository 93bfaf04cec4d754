// Stand-in for the game engine (UnityEngine), which can't be had here: objects and components, the
// messages (Awake, OnEnable, Start, Update, OnDisable, OnDestroy), coroutines and scene loads, enough
// for the scripts of src/ to run. No rendering, no physics, no audio output. Engine is the part the start
// (example/) and the tests drive: scene builders, frames, keys and a clean start.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>
		/// Destruction happens during this call, so the object compares equal to null right away.
		/// Unity instead destroys it after the current Update loop, before rendering.
		/// </summary>
		public static void Destroy(Object obj) {
			if(!obj) return;
			GameObject go = obj as GameObject;
			if((object)go != null) {
				go.Kill(true);
				go.SetParent(null);
			} else {
				obj.destroyed = true;
			}
			Engine.Refresh();
		}

		/// <summary>
		/// Clones a GameObject with its children and components; references among them point at the clones.
		/// </summary>
		public static Object Instantiate(Object original) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = ((GameObject)original).Clone(map);
			foreach(Object o in map.Values) {
				if(!(o is Component)) continue;
				for(Type t = o.GetType(); t != typeof(Object); t = t.BaseType)
					foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(o, Remap(f.GetValue(o), map));
			}
			Engine.Refresh();
			return copy;
		}

		internal static object Remap(object value, Dictionary<Object, Object> map) {
			Object o = value as Object;
			Object r;
			if((object)o != null && map.TryGetValue(o, out r)) return r;
			Events.UnityEvent e = value as Events.UnityEvent;
			return e != null ? e.Copy(map) : value;
		}

		internal Object Copy() {
			return (Object)MemberwiseClone();
		}

		public static void DontDestroyOnLoad(Object target) {
			Component c = target as Component;
			GameObject go = (object)c != null ? c.gameObject : (GameObject)target;
			go.kept = true;
		}

		// A destroyed object counts as null, as in the engine.
		public static bool operator ==(Object a, Object b) {
			if((object)a == null) return (object)b == null || b.destroyed;
			if((object)b == null) return a.destroyed;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool(Object o) {
			return o != null;
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal readonly List<GameObject> children = new List<GameObject>();
		internal GameObject parent;
		internal bool kept;
		bool active = true;

		public GameObject(string name) {
			this.name = name;
			components.Add(new Transform { gameObject = this });
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (parent == null || parent.activeInHierarchy); } }

		public void SetActive(bool value) {
			active = value;
			Engine.Refresh();
		}

		public T GetComponent<T>() where T : Component {
			foreach(Component c in components)
				if(c is T && !c.destroyed) return (T)c;
			return null;
		}

		/// <summary>
		/// This object first, then its active children.
		/// </summary>
		public T GetComponentInChildren<T>() where T : Component {
			if(!activeInHierarchy) return null;
			T found = GetComponent<T>();
			foreach(GameObject child in children)
				if((object)found == null) found = child.GetComponentInChildren<T>();
			return found;
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Engine.Refresh();
			return c;
		}

		/// <summary>
		/// Active objects only.
		/// </summary>
		public static GameObject Find(string name) {
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		internal void SetParent(GameObject p) {
			if((object)parent != null) parent.children.Remove(this);
			parent = p;
			if((object)p != null) p.children.Add(this);
		}

		internal void Kill(bool message) {
			destroyed = true;
			foreach(Component c in components) {
				MonoBehaviour b = c as MonoBehaviour;
				if(message && (object)b != null && b.awake) Engine.Call(b, "OnDestroy", null);
				c.destroyed = true;
			}
			foreach(GameObject child in children) child.Kill(message);
		}

		internal GameObject Clone(Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(name);
			copy.active = active;
			copy.components.Clear();
			foreach(Component c in components) {
				Component n = (Component)c.Copy();
				MonoBehaviour m = n as MonoBehaviour;
				if((object)m != null) m.awake = m.started = m.on = false;
				copy.components.Add(n);
				map[c] = n;
			}
			map[this] = copy;
			foreach(GameObject child in children) child.Clone(map).SetParent(copy);
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component {
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Transform parent {
			get { return (object)gameObject.parent == null ? null : gameObject.parent.transform; }
			set {
				gameObject.SetParent(value == null ? null : value.gameObject);
				Engine.Refresh();
			}
		}
	}

	public class Behaviour : Component {
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				isEnabled = value;
				Engine.Refresh();
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awake, started, on;

		/// <summary>
		/// Returns nothing, whereas Unity returns a Coroutine handle that can be passed to
		/// StopCoroutine.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) {
			Engine.StartRoutine(this, routine, null);
		}

		public void StartCoroutine(string methodName) {
			Engine.StartRoutine(this, Engine.Call(this, methodName, null) as IEnumerator, methodName);
		}

		public void StopCoroutine(string methodName) {
			foreach(Engine.Routine r in Engine.routines)
				if(r.owner == this && r.name == methodName) r.done = true;
		}

		public void StopAllCoroutines() {
			foreach(Engine.Routine r in Engine.routines)
				if(r.owner == this) r.done = true;
		}

		public static void print(object message) {
			Debug.Log(message);
		}
	}

	/// <summary>
	/// The frame loop. Scenes are built in code by the builder registered under their name.
	/// </summary>
	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static int frame;
		internal static float time;
		internal static KeyCode? key;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static bool building;

		public static void RegisterScene(string name, Action build) {
			scenes[name] = build;
		}

		public static void Run(float seconds) {
			for(int i = 0; i < Math.Round(seconds / Time.deltaTime) && !quit; i++) Frame();
		}

		public static void PressKey(KeyCode pressed) {
			key = pressed;
			Frame();
			key = null;
		}

		/// <summary>
		/// Drops every object, coroutine and load without messages, as a new start of the program.
		/// </summary>
		public static void Reset() {
			foreach(GameObject o in objects) o.Kill(false);
			objects.Clear();
			routines.Clear();
			loads.Clear();
			frame = 0;
			time = 0;
			quit = false;
		}

		public static void Frame() {
			frame++;
			time += Time.deltaTime;
			List<MonoBehaviour> all = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach(MonoBehaviour b in all)
				if(b.on && !b.started) {
					b.started = true;
					Call(b, "Start", null);
				}
			foreach(MonoBehaviour b in all)
				if(b.on && b.started) Call(b, "Update", null);
			foreach(Routine r in routines.ToArray()) r.Step(false);
			routines.RemoveAll(r => r.done);
			foreach(AsyncOperation op in loads.ToArray())
				if(op.frame < frame) {
					loads.Remove(op);
					if(!op.additive)
						foreach(GameObject o in objects.ToArray())
							if((object)o.parent == null && !o.kept) Object.Destroy(o);
					building = true;
					scenes[op.scene]();
					building = false;
					op.isDone = true;
					op.progress = 1f;
					Refresh();
				}
		}

		internal static AsyncOperation Load(string scene, bool additive) {
			AsyncOperation op = new AsyncOperation { scene = scene, additive = additive, frame = frame };
			if(scenes.ContainsKey(scene)) loads.Add(op);
			else Debug.Log("Scene '" + scene + "' couldn't be loaded: it is not registered");
			return op;
		}

		/// <summary>
		/// Sends Awake, OnEnable and OnDisable to the behaviours whose state changed.
		/// </summary>
		internal static void Refresh() {
			if(building) return;
			foreach(GameObject o in objects.ToArray())
				foreach(Component c in o.components.ToArray()) {
					MonoBehaviour b = c as MonoBehaviour;
					if((object)b == null) continue;
					bool active = !b.destroyed && o.activeInHierarchy;
					if(active && !b.awake) {
						b.awake = true;
						Call(b, "Awake", null);
					}
					bool on = active && b.enabled;
					if(on != b.on) {
						b.on = on;
						Call(b, on ? "OnEnable" : "OnDisable", null);
					}
				}
			objects.RemoveAll(o => o.destroyed);
		}

		/// <summary>
		/// Calls a method by name, as the engine sends messages and button events; what it throws is logged.
		/// </summary>
		internal static object Call(object target, string method, object argument) {
			int count = argument == null ? 0 : 1;
			var signature = (target.GetType(), method, count);
			MethodInfo m;
			if(!methods.TryGetValue(signature, out m)) {
				for(Type t = target.GetType(); m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == count);
				methods[signature] = m;
			}
			if(m == null) return null;
			try {
				return m.Invoke(target, count == 0 ? null : new[] { argument });
			} catch(TargetInvocationException e) {
				Debug.Log(e.InnerException);
				return null;
			}
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator e, string name) {
			if(e == null) return;
			Routine r = new Routine { owner = owner, e = e, name = name };
			routines.Add(r);
			r.Step(true);
		}

		/// <summary>
		/// A coroutine: null waits a frame, WaitForSeconds game time, an AsyncOperation until it is done.
		/// </summary>
		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator e;
			public string name;
			public bool done;
			object wait;
			float until;
			int after;

			public void Step(bool first) {
				if(done) return;
				if(!first) {
					if(owner.destroyed || !owner.gameObject.activeInHierarchy) {
						done = true;
						return;
					}
					AsyncOperation op = wait as AsyncOperation;
					if(op != null ? !op.isDone : wait is WaitForSeconds ? time < until : frame <= after) return;
				}
				try {
					done = !e.MoveNext();
				} catch(Exception x) {
					Debug.Log(x);
					done = true;
				}
				if(done) return;
				wait = e.Current;
				after = frame;
				WaitForSeconds w = wait as WaitForSeconds;
				if(w != null) until = time + w.seconds;
			}
		}
	}

	public class AsyncOperation {
		public bool isDone;
		/// <summary>
		/// progress stays 0 until the load completes and is then set to 1 in one step, whereas
		/// Unity updates it while loading.
		/// </summary>
		public float progress;
		internal string scene;
		internal bool additive;
		internal int frame;
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Application {
		public static void LoadLevel(string name) {
			Engine.Load(name, false);
		}

		public static AsyncOperation LoadLevelAsync(string name) {
			return Engine.Load(name, false);
		}

		public static AsyncOperation LoadLevelAdditiveAsync(string name) {
			return Engine.Load(name, true);
		}

		/// <summary>
		/// Only logs the address, and Quit only sets Engine.quit for the console loop. Unity opens
		/// the address with the system's handler, and its Quit closes the player.
		/// </summary>
		public static void OpenURL(string url) {
			Debug.Log("Open URL: " + url);
		}

		public static void Quit() {
			Debug.Log("Quit");
			Engine.quit = true;
		}
	}

	public static class Time {
		/// <summary>
		/// Fixed at 1/60 s, so game time advances exactly 60 frames per second. In Unity, deltaTime
		/// is the measured length of the last frame.
		/// </summary>
		public static float deltaTime { get { return 1f / 60f; } }
	}

	public static class Resources {
		/// <summary>
		/// One Sprite a file of the folder Resources/path in the build output, named after the file.
		/// </summary>
		public static T[] LoadAll<T>(string path) where T : Object {
			// Reads the file names in a Resources folder next to the build output and makes a
			// blank Sprite for each, whatever T is. Unity loads assets of type T packed from the
			// project's Resources folders.
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if(!Directory.Exists(dir)) return new T[0];
			return Directory.GetFiles(dir).Select(f => Path.GetFileNameWithoutExtension(f))
				.Select(n => (T)(Object)new Sprite { name = n, texture = new Texture2D(0, 0, TextureFormat.RGB24, false) { name = n } }).ToArray();
		}

		/// <summary>
		/// An empty body that returns nothing, whereas Unity's version frees unreferenced assets
		/// and returns an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() {
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}

	/// <summary>
	/// Only Escape exists here; Unity's KeyCode lists every key.
	/// </summary>
	public enum KeyCode { Escape }

	public static class Input {
		public static bool GetKeyDown(KeyCode pressed) {
			return Engine.key == pressed;
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y, 0f);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 720 × 1280, whereas Unity reports the current screen or window size in pixels.
		/// </summary>
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
	}

	public class Sprite : Object {
		public Texture2D texture;
	}

	public enum TextureFormat { RGB24 }

	/// <summary>
	/// There is no renderer: ReadPixels leaves the texture blank.
	/// </summary>
	public class Texture2D : Object {
		public int width, height;

		/// <summary>
		/// format and mipmap are ignored and no pixel storage is made, unlike Unity, which
		/// allocates the texture with them.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) {
			this.width = width;
			this.height = height;
		}

		public void ReadPixels(Rect source, int destX, int destY) {
		}

		public void Apply() {
		}
	}

	public class AudioClip : Object {
	}

	/// <summary>
	/// Keeps what it is told to play; nothing is heard.
	/// </summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool isPlaying;
		float level = 1f;

		public float volume {
			get { return level; }
			set { level = Math.Clamp(value, 0f, 1f); }
		}

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}
	}

	public static class AudioListener {
		public static float volume = 1f;
	}

	public struct AnimatorStateInfo {
		public float length;
	}

	/// <summary>
	/// Keeps the parameters set; there are no animations, so a state lasts no time.
	/// </summary>
	public class Animator : Behaviour {
		public readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) {
			parameters[name] = value;
		}

		/// <summary>
		/// A trigger stays true until it is set otherwise, because nothing here consumes it. In
		/// Unity, a transition that uses a trigger resets it.
		/// </summary>
		public void SetTrigger(string name) {
			parameters[name] = true;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) {
			return new AnimatorStateInfo();
		}
	}
}
