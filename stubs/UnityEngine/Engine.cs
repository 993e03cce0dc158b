// Stand-in for the Unity engine's player loop and services (UnityEngine), which don't exist here. Engine is
// what the host calls: it registers the scenes in build order, loads them and advances frames of 1/60 s,
// calling the scripts' messages by reflection as Unity does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>> ();
		public static List<GameObject> objects = new List<GameObject> ();
		public static bool quit;
		internal static int pending = -1;
		internal static List<Coroutine> routines = new List<Coroutine> ();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		// Drops the old scene's objects and builds the new one; static fields stay.
		public static void Load (int index) {
			pending = -1;
			// Old objects are dropped without OnDisable or OnDestroy, which Unity sends when it
			// unloads a scene.
			objects = new List<GameObject> ();
			routines.Clear ();
			Physics.contacts.Clear ();
			Application.loadedLevel = index;
			scenes[index].Value ();
			Wake ();
		}

		public static void Frame () {
			// deltaTime is always 1/60 s scaled by timeScale, whereas Unity's follows real frame
			// time.
			Time.deltaTime = Time.timeScale / 60;
			Time.time += Time.deltaTime;
			Wake ();
			if (Time.timeScale > 0) {
				// One FixedUpdate per frame, skipped only at timeScale 0. Unity steps at its own
				// fixed interval, 0.02 s by default, so a frame may get none or several.
				Call ("FixedUpdate");
				Physics.Step ();
			}
			Call ("Update");
			foreach (Coroutine coroutine in routines.ToList ()) {
				if (Time.time >= coroutine.time) coroutine.Next ();
			}
			Call ("LateUpdate");
			Input.last = Input.held;
			foreach (Camera camera in Components ().OfType<Camera> ().Where (On)) {
				RenderTexture frame = new RenderTexture ();
				foreach (Component effect in camera.gameObject.components.Where (c => On (c) && Method (c, "OnRenderImage") != null)) {
					RenderTexture destination = new RenderTexture ();
					Send (effect, "OnRenderImage", frame, destination);
					frame = destination;
				}
				camera.frame = frame;
			}
			if (pending >= 0) Load (pending);
		}

		internal static List<Component> Components () { return objects.SelectMany (o => o.components).ToList (); }
		static bool On (Component c) { return c.gameObject.activeInHierarchy && (!(c is Behaviour) || ((Behaviour)c).enabled); }
		static void Call (string message) {
			foreach (Component c in Components ()) {
				if (On (c)) Send (c, message);
			}
		}

		// Awake on every new active component and OnEnable on each that has come on, before any Start.
		static void Wake () {
			for (bool again = true; again;) {
				again = false;
				foreach (Component c in Components ()) {
					bool on = On (c);
					if (c.gameObject.activeInHierarchy && !c.awake) {
						c.awake = again = true;
						Send (c, "Awake");
					}
					if (on && !c.wasOn) {
						again = true;
						Send (c, "OnEnable");
					}
					c.wasOn = on;
				}
			}
			foreach (Component c in Components ()) {
				if (On (c) && !c.started) {
					c.started = true;
					Send (c, "Start");
				}
			}
		}

		internal static void Message (GameObject target, string message, object argument) {
			foreach (Component c in target.components.ToList ()) Send (c, message, argument);
		}

		static MethodInfo Method (object target, string name) {
			MethodInfo method;
			if (!methods.TryGetValue ((target.GetType (), name), out method)) {
				method = methods[(target.GetType (), name)] = target.GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			return method;
		}

		// A script's exception is logged and the game goes on, as in Unity.
		internal static void Send (object target, string name, params object[] args) {
			MethodInfo method = Method (target, name);
			if (method == null) return;
			try {
				method.Invoke (target, method.GetParameters ().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				Console.WriteLine (e.InnerException);
			}
		}
	}

	public static class Application {
		public static int loadedLevel;
		public static void LoadLevel (int index) {
			if (index < 0 || index >= Engine.scenes.Count) Console.WriteLine ("Error: level " + index + " couldn't be loaded because it has not been added to the build settings");
			else Engine.pending = index;
		}
		public static void LoadLevel (string name) {
			int index = Engine.scenes.FindIndex (s => s.Key == name);
			if (index < 0) Console.WriteLine ("Error: level '" + name + "' couldn't be loaded because it has not been added to the build settings");
			else LoadLevel (index);
		}
		public static void Quit () { Engine.quit = true; }
		public static void OpenURL (string url) { Console.WriteLine ("Open URL " + url); }
	}

	public static class Time {
		public static float time, deltaTime, timeScale = 1;
	}

	// In memory for the run.
	public static class PlayerPrefs {
		static Dictionary<string, object> prefs = new Dictionary<string, object> ();
		public static int GetInt (string key) { object value; return prefs.TryGetValue (key, out value) && value is int ? (int)value : 0; }
		public static void SetInt (string key, int value) { prefs[key] = value; }
		public static string GetString (string key) { object value; return prefs.TryGetValue (key, out value) && value is string ? (string)value : ""; }
		public static void SetString (string key, string value) { prefs[key] = value; }
		public static void Save () {}
	}

	public enum KeyCode { None, Escape }

	public static class Input {
		static KeyCode heldKey;
		internal static KeyCode last;  // the key held in the frame before, until it is let go
		// The key the host holds in this frame.
		public static KeyCode held { get { return heldKey; } set { heldKey = value; if (value == KeyCode.None) last = value; } }
		public static bool GetKey (KeyCode key) { return key != KeyCode.None && key == held; }
		public static bool GetKeyDown (KeyCode key) { return GetKey (key) && key != last; }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
		/// <summary>
		/// Draws nothing; Unity's draws the ray in the Scene view.
		/// </summary>
		public static void DrawRay (Vector3 start, Vector3 dir, Color color) {}
	}

	public static class Random {
		static System.Random random = new System.Random ();
		public static int Range (int min, int max) { return random.Next (min, max); }
		public static Vector3 insideUnitSphere {
			get {
				Vector3 point;
				do point = new Vector3 (Next (), Next (), Next ()); while (point.magnitude > 1);
				return point;
			}
		}
		static float Next () { return (float)random.NextDouble () * 2 - 1; }
	}

	// A path that a file under the Resources/ folder beside the program has gives a blank texture.
	public static class Resources {
		public static Object Load (string path) {
			string folder = Path.Combine (AppContext.BaseDirectory, "Resources", Path.GetDirectoryName (path));
			bool found = Directory.Exists (folder) && Directory.GetFiles (folder, Path.GetFileName (path) + ".*").Length > 0;
			return found ? new Texture2D { name = Path.GetFileName (path) } : null;
		}
	}

	public static class Handheld {
		/// <summary>
		/// Does nothing; Unity's vibrates a handheld device.
		/// </summary>
		public static void Vibrate () {}
	}

	public static class Graphics {
		public static void Blit (RenderTexture source, RenderTexture dest, Material mat) {
			dest.source = source;
			dest.material = mat;
		}
	}
}
