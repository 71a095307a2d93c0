// Stand-in for the Unity engine, the host of the game's scripts: game objects and components,
// the frame loop with Awake, OnEnable, OnDisable, Start, Update and Invoke, scenes, PlayerPrefs,
// time, input, sound and UI. What a player would see or hear outside the scene's objects is
// printed as one line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class GameObject {
		public string name;
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name = "New Game Object") {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Engine.Enabled(this, !was);
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type) {
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour script) Engine.Added(script);
			return component;
		}

		/// <summary>
		/// Every component, not only scripts, is tried, and a method that none has is skipped
		/// silently, where Unity's default SendMessageOptions.RequireReceiver logs an error.
		/// </summary>
		public void SendMessage(string methodName, object value) {
			foreach (var component in components.ToArray()) Engine.Call(component, methodName, value);
		}
	}

	public class Component {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component {
		readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public int childCount => children.Count;

		/// <summary>
		/// A null parent throws here, whereas Unity moves the object to the root; the old parent
		/// also keeps this transform among its children.
		/// </summary>
		public void SetParent(Transform value) {
			parent = value;
			value.children.Add(this);
		}

		public Transform GetChild(int index) => children[index];
	}

	public class Behaviour : Component {
		/// <summary>
		/// Setting enabled calls no OnEnable or OnDisable here, unlike Unity.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
		public static void print(object message) => Debug.Log(message);
	}

	/// <summary>The player loop: the current scene's objects and the frames that drive them.</summary>
	public static class Engine {
		public static readonly List<GameObject> scene = new List<GameObject>();
		public static string sceneName;
		internal static readonly List<(MonoBehaviour script, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		static List<MonoBehaviour> loading;

		internal static void Added(MonoBehaviour script) {
			if (loading != null) loading.Add(script); else Wake(script);
		}

		static void Wake(MonoBehaviour script) {
			Call(script, "Awake");
			if (script.gameObject.activeInHierarchy) Call(script, "OnEnable");
		}

		internal static void Enabled(GameObject gameObject, bool on) {
			if (loading != null) return;
			foreach (var script in gameObject.components.OfType<MonoBehaviour>().Where(s => s.enabled).ToArray()) Call(script, on ? "OnEnable" : "OnDisable");
			for (int i = 0; i < gameObject.transform.childCount; i++) {
				var child = gameObject.transform.GetChild(i).gameObject;
				if (child.activeSelf) Enabled(child, on);
			}
		}

		/// <summary>Calls a script's method by name, as Unity sends its messages: an exception is printed and the frame goes on.</summary>
		public static void Call(Component target, string method, params object[] args) {
			var found = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (found == null) return;
			try {
				found.Invoke(target, found.GetParameters().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
		}

		internal static void Load(string name, bool additive) {
			Console.WriteLine("[scene] " + name + (additive ? " loaded additively" : " loaded"));
			if (!additive) {
				foreach (var gameObject in scene.Where(g => g.activeInHierarchy).ToArray())
					foreach (var script in gameObject.components.OfType<MonoBehaviour>().Where(s => s.enabled).ToArray()) Call(script, "OnDisable");
				scene.Clear();
				invokes.Clear();
				sceneName = name;
			}
			loading = new List<MonoBehaviour>();
			// A name with no builder gives an empty scene here, where Unity logs an error and
			// loads nothing for a scene that is not in the build.
			if (SceneManagement.SceneManager.builders.TryGetValue(name, out var build)) build();
			else Console.WriteLine("[scene] " + name + " holds no script of this code: it is empty");
			var woken = loading;
			loading = null;
			woken.ForEach(Wake);
		}

		/// <summary>One frame of dt seconds: pending scene loads, then Start, Update and the Invokes that are due, in scaled time.</summary>
		public static void Frame(float dt) {
			while (SceneManagement.SceneManager.pending.Count > 0) {
				var (name, additive) = SceneManagement.SceneManager.pending[0];
				SceneManagement.SceneManager.pending.RemoveAt(0);
				Load(name, additive);
			}
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			var live = scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(s => s.enabled).ToList();
			foreach (var script in live.Where(s => !s.started)) {
				script.started = true;
				Call(script, "Start");
			}
			foreach (var script in live) Call(script, "Update");
			foreach (var due in invokes.Where(i => i.time <= Time.time).ToList()) {
				invokes.Remove(due);
				if (scene.Contains(due.script.gameObject)) Call(due.script, due.method);
			}
			Input.down.Clear();
		}
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogException(Exception exception) => Console.WriteLine("[exception] " + exception.GetType().Name + ": " + exception.Message);
	}

	/// <summary>Kept in the file that PLAYERPREFS_FILE names, by default where Unity keeps them on Linux.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, int> values;

		static string file => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity3d", "RescueGame", "prefs");

		static Dictionary<string, int> Values => values ??= File.Exists(file)
			? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int value) ? value : defaultValue;
		public static void SetInt(string key, int value) => Values[key] = value;
		public static void DeleteAll() => Values.Clear();

		public static void Save() {
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
			File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Time {
		public static float timeScale = 1, deltaTime, time;
	}

	/// <summary>
	/// Only Escape exists here, unlike Unity's full KeyCode list.
	/// </summary>
	public enum KeyCode { Escape }

	public static class Input {
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

		/// <summary>The key is down for the next frame.</summary>
		public static void PressKey(KeyCode key) => down.Add(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
	}

	public static class Application {
		/// <summary>The host decides what quitting does.</summary>
		public static event Action quitting;

		/// <summary>
		/// Only prints the address, where Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("[url] " + url);

		public static void Quit() {
			Console.WriteLine("[quit]");
			quitting?.Invoke();
		}
	}

	public class AudioClip {
		public string name;
	}

	public class AudioSource : Behaviour {
		public void Play() => Console.WriteLine("[sound] " + gameObject.name);
		public void Stop() => Console.WriteLine("[sound] " + gameObject.name + " stopped");
		public void PlayOneShot(AudioClip clip) => Console.WriteLine("[sound] " + clip.name + " on " + gameObject.name);
	}

	public class AudioListener : Behaviour { }

	public class Camera : Behaviour {
		public static Camera main => Engine.scene.FirstOrDefault(g => g.tag == "MainCamera" && g.activeInHierarchy)?.GetComponent<Camera>();
	}

	public class Collision {
		public GameObject gameObject { get; }
		public Collision(GameObject other) => gameObject = other;
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour { }
}

namespace UnityEngine.SceneManagement {
	public enum LoadSceneMode { Single, Additive }

	/// <summary>Scenes load at the start of the next frame, from the builder the host registered under their name or build index.</summary>
	public static class SceneManager {
		public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		internal static readonly List<(string, bool)> pending = new List<(string, bool)>();

		public static void LoadScene(string sceneName) => pending.Add((sceneName, false));
		/// <summary>
		/// The build index becomes a name with no builder, so such a scene loads empty here, and an
		/// additive load keeps the current objects.
		/// </summary>
		public static void LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) => pending.Add(("build scene " + sceneBuildIndex, mode == LoadSceneMode.Additive));
	}
}

namespace TMPro {
	/// <summary>
	/// Derives from UI.Text here, so GetComponent&lt;Text&gt;() finds it; in TextMesh Pro it
	/// derives from TMP_Text instead.
	/// </summary>
	public class TextMeshProUGUI : UnityEngine.UI.Text { }
}
