// A plain stand-in for the Unity engine, so that the game's scripts build and run here; it is not the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// What the engine does with no public form: levels, prefabs, the frame loop, input for the next
	/// frame and what the GUI drew, for the program that hosts the game and for tests.
	/// </summary>
	public static class Engine {
		public struct Drawn {
			public string kind;
			public Rect rect;
			public string text;
			public Color color;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(Object obj, float at)> delayedDestroys = new List<(Object, float)>();
		internal static bool building;
		internal static float realTime;
		internal static int pendingLevel = -1;
		static List<(string name, Action build)> levels = new List<(string, Action)>();
		static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		public static float frameTime = 1 / 60f;
		public static bool quit;
		public static List<Drawn> drawn = new List<Drawn>();

		/// <summary>
		/// Registers a level's builder; its index is the order of registration.
		/// </summary>
		public static void AddLevel (string name, Action build) {
			levels.Add((name, build));
		}

		internal static int LevelIndex (string name) {
			return levels.FindIndex(l => l.name == name);
		}

		/// <summary>
		/// Keeps an object out of the scene as an asset that Instantiate copies.
		/// </summary>
		public static GameObject Prefab (GameObject go) {
			go.asset = true;
			return go;
		}

		public static void Press (string key) {
			Input.pending.Add(key);
		}

		public static void Hold (string key) {
			Input.held.Add(key);
		}

		public static void Release (string key) {
			Input.held.Remove(key);
		}

		public static void SetAxis (string name, float value) {
			Input.axes[name] = value;
		}

		/// <summary>
		/// A mouse click at a GUI point, top-left origin, on the next frame.
		/// </summary>
		public static void Click (float x, float y) {
			GUI.pendingClick = new Vector2(x, y);
		}

		/// <summary>
		/// Empties the scene, the levels, input and clocks.
		/// </summary>
		public static void Reset () {
			ClearScene();
			levels.Clear();
			Input.pending.Clear();
			Input.held.Clear();
			Input.axes.Clear();
			GUI.pendingClick = null;
			drawn.Clear();
			pendingLevel = -1;
			quit = false;
			Time.time = realTime = 0;
			Time.timeScale = 1;
			Application.loadedLevelName = null;
		}

		/// <summary>
		/// Runs frames for the given seconds of frame time.
		/// </summary>
		public static void Run (float seconds) {
			for (int i = (int)Math.Round(seconds / frameTime); i > 0; i--) {
				Frame();
			}
		}

		public static void Frame () {
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			realTime += frameTime;
			Input.down = Input.pending;
			Input.pending = new HashSet<string>();
			foreach (Behaviour b in Behaviours()) {
				if (!b.started && Live(b)) {
					b.started = true;
					Send(b, "Start");
				}
			}
			Physics.Step();
			foreach (Behaviour b in Behaviours()) {
				if (b.started && Live(b)) {
					Send(b, "Update");
				}
			}
			// As in the engine, OnGUI runs once for a click's own event and once to repaint.
			GUI.click = GUI.pendingClick;
			GUI.pendingClick = null;
			if (GUI.click.HasValue) {
				GUIPass();
				GUI.click = null;
			}
			GUIPass();
			foreach (var d in delayedDestroys.ToList()) {
				if (d.at <= Time.time) {
					delayedDestroys.Remove(d);
					Object.DestroyImmediate(d.obj);
				}
			}
			if (pendingLevel >= 0) {
				Load(pendingLevel);
			}
			Input.down.Clear();
		}

		static void GUIPass () {
			drawn = new List<Drawn>();
			foreach (Behaviour b in Behaviours()) {
				if (b.started && Live(b)) {
					GUI.skin = null;
					GUI.color = Color.white;
					Send(b, "OnGUI");
				}
			}
		}

		static void ClearScene () {
			foreach (GameObject o in objects.ToList()) {
				Object.DestroyImmediate(o);
			}
			delayedDestroys.Clear();
			Physics.ignored.Clear();
		}

		static void Load (int index) {
			pendingLevel = -1;
			ClearScene();
			Application.loadedLevelName = levels[index].name;
			building = true;
			levels[index].build();
			building = false;
			foreach (GameObject o in objects.ToList()) {
				if (o.inScene) {
					AwakeComponents(o);
				}
			}
		}

		internal static void Awaken (GameObject go) {
			if (building) {
				return;
			}
			AwakeComponents(go);
			foreach (Transform child in go.transform.children.ToList()) {
				Awaken(child.gameObject);
			}
		}

		static void AwakeComponents (GameObject go) {
			foreach (Component c in go.GetComponents()) {
				if (c is MonoBehaviour) {
					Send(c, "Awake");
				}
			}
		}

		static List<Behaviour> Behaviours () {
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents()).OfType<MonoBehaviour>().Cast<Behaviour>().ToList();
		}

		static bool Live (Behaviour b) {
			return b && b.enabled && b.gameObject.activeInHierarchy;
		}

		/// <summary>
		/// Calls a message on every script of an object, enabled or not, as the engine does for
		/// physics messages.
		/// </summary>
		internal static void SendAll (GameObject go, string message, object arg) {
			foreach (Component c in go.GetComponents()) {
				if (c is MonoBehaviour && c) {
					Send(c, message, arg);
				}
			}
		}

		/// <summary>
		/// Finds a message by name, public or not. An exception in a script is logged and the frame
		/// goes on, as in the engine.
		/// </summary>
		internal static void Send (Component c, string message, params object[] args) {
			if (!c) {
				return;
			}
			var key = (c.GetType(), message);
			if (!messages.TryGetValue(key, out MethodInfo method)) {
				method = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				messages[key] = method;
			}
			if (method == null) {
				return;
			}
			try {
				method.Invoke(c, method.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e) {
				Console.Error.WriteLine(e.InnerException);
			}
		}
	}

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1;
		public static float time;
		internal const float fixedDeltaTime = 0.02f;
	}

	public static class Screen {
		public static int width = 1680;
		public static int height = 1050;
		public static bool lockCursor;
	}

	public static class Application {
		public static string loadedLevelName;

		public static void LoadLevel (int index) {
			Engine.pendingLevel = index;
		}

		public static void LoadLevel (string name) {
			Engine.pendingLevel = Engine.LevelIndex(name);
		}

		public static void Quit () {
			Engine.quit = true;
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.Error.WriteLine(message);
		}

		/// <summary>
		/// Draws nothing: there is no scene view.
		/// </summary>
		public static void DrawLine (Vector3 start, Vector3 end) {
		}
	}

	public enum KeyCode {
		Space,
		Return,
		Tab,
	}

	public static class Input {
		internal static HashSet<string> pending = new HashSet<string>();
		internal static HashSet<string> down = new HashSet<string>();
		internal static HashSet<string> held = new HashSet<string>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetKeyDown (KeyCode key) {
			return GetKeyDown(key.ToString().ToLowerInvariant());
		}

		public static bool GetKeyDown (string name) {
			return down.Contains(name);
		}

		public static bool GetKey (KeyCode key) {
			string name = key.ToString().ToLowerInvariant();
			return down.Contains(name) || held.Contains(name);
		}

		public static float GetAxis (string name) {
			return axes.TryGetValue(name, out float value) ? value : 0;
		}
	}
}
