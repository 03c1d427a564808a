// Stand-in for the Unity engine's core: the open scene, its objects and scripts, and the player loop.
// Engine is the stand-in's own entry for the host (the example or a test): it runs frames and is told
// which scene a script loads. Nothing here is Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public const float Step = 0.02f;
		public static readonly List<GameObject> Scene = new List<GameObject>();
		public static string SceneName;
		/// <summary>Called by SceneManager.LoadScene with the scene's name, to build its objects.</summary>
		public static Action<string> SceneLoader;
		public static bool QuitRequested;
		static int frames;

		/// <summary>An empty scene, empty prefs and the clock at 0.</summary>
		public static void Reset () {
			Scene.Clear();
			SceneName = null;
			QuitRequested = false;
			frames = 0;
			Time.time = 0;
			PlayerPrefs.DeleteAll();
		}

		/// <summary>
		/// Runs frames of Step seconds for that much game time. Each frame: Start for scripts not yet started,
		/// Update for started ones, then due Invokes and coroutines; only enabled scripts on active objects.
		/// </summary>
		public static void Run (float seconds) {
			for (int n = (int)Math.Round(seconds / Step); n > 0 && !QuitRequested; n--) {
				frames++;
				Time.time = frames * Step;
				Time.deltaTime = Step;
				foreach (var script in Scripts())
					if (!script.started && Live(script)) {
						script.started = true;
						script.Call("Start");
					}
				foreach (var script in Scripts())
					if (script.started && Live(script)) script.Call("Update");
				foreach (var script in Scripts())
					if (Live(script)) script.Tick();
			}
		}

		static List<MonoBehaviour> Scripts () => Scene.SelectMany(g => g.Components.OfType<MonoBehaviour>()).ToList();

		static bool Live (MonoBehaviour script) => script.enabled && script.gameObject.activeSelf && Scene.Contains(script.gameObject);
	}

	public static class Time {
		public static float time, deltaTime;
	}

	public class Object {
		public string name;

		/// <summary>Clones the original's object: its name, position and rotation only.</summary>
		public static Transform Instantiate (Transform original, Vector3 position, Quaternion rotation) {
			var clone = new GameObject(original.gameObject.name).transform;
			clone.position = position;
			clone.rotation = rotation;
			return clone;
		}

		public static void Destroy (GameObject obj) {
			Engine.Scene.Remove(obj);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		readonly List<(IEnumerator routine, float due)> routines = new List<(IEnumerator, float)>();
		readonly List<(string method, float due)> invokes = new List<(string, float)>();

		public static void print (object message) {
			Console.WriteLine(message);
		}

		public void StartCoroutine (string methodName) {
			StartCoroutine((IEnumerator)Call(methodName));
		}

		/// <summary>Runs the routine to its first yield; a WaitForSeconds resumes it then, a null on the next frame.</summary>
		public void StartCoroutine (IEnumerator routine) {
			if (routine.MoveNext())
				routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? Engine.Step / 2)));
		}

		public void Invoke (string methodName, float time) {
			invokes.Add((methodName, Time.time + time));
		}

		public bool IsInvoking (string methodName) => invokes.Any(i => i.method == methodName);

		/// <summary>Runs the Invokes and coroutine steps that are due, within a hundredth of a frame.</summary>
		internal void Tick () {
			float now = Time.time + Engine.Step / 100;
			foreach (var invoke in invokes.Where(i => now >= i.due).ToList()) {
				invokes.Remove(invoke);
				Call(invoke.method);
			}
			foreach (var step in routines.Where(r => now >= r.due).ToList()) {
				routines.Remove(step);
				StartCoroutine(step.routine);
			}
		}

		internal MethodInfo Method (string name) =>
			GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

		/// <summary>Calls a method by name, as Unity calls Start, Update and a sent message.</summary>
		internal object Call (string name, object value = null) {
			var method = Method(name);
			if (method == null) return null;
			var type = method.GetParameters().FirstOrDefault()?.ParameterType;
			if (type != null && value is IConvertible) value = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
			return method.Invoke(this, type == null ? null : new[] { value });
		}
	}

	public class WaitForSeconds {
		public readonly float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly List<Component> Components = new List<Component>();
		public readonly Transform transform;
		public bool activeSelf { get; private set; } = true;

		/// <summary>A new object joins the open scene.</summary>
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.Scene.Add(this);
		}

		public T AddComponent<T> () where T : Component, new() {
			var component = new T { gameObject = this };
			Components.Add(component);
			return component;
		}

		public T GetComponent<T> () where T : Component => Components.OfType<T>().FirstOrDefault();

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public static GameObject Find (string name) => Engine.Scene.FirstOrDefault(g => g.activeSelf && g.name == name);

		public static GameObject FindGameObjectWithTag (string tag) => Engine.Scene.FirstOrDefault(g => g.activeSelf && g.tag == tag);

		/// <summary>Calls the method on each script of this object that has it, with the value if it takes one.</summary>
		public void SendMessage (string methodName, object value = null) {
			var receivers = Components.OfType<MonoBehaviour>().Where(s => s.Method(methodName) != null).ToList();
			if (receivers.Count == 0) Console.WriteLine("SendMessage " + methodName + " has no receiver!");
			foreach (var script in receivers) script.Call(methodName, value);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;

		public void Rotate (Vector3 eulers) {
			rotation = rotation * Quaternion.Euler(eulers);
		}

		public Transform Find (string name) =>
			Engine.Scene.Select(g => g.transform).FirstOrDefault(t => t.parent == this && t.gameObject.name == name);
	}
}
