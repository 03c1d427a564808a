// Stand-in for the Unity engine's components and services that the scripts call: physics, animation,
// audio, navigation, UI text, saved prefs, scenes and the application. Each does the plain work the
// scripts rest on; a sound or a link is only printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public class Collider : Component {
	}

	public class CharacterController : Collider {
		public void Move (Vector3 motion) {
			transform.position = transform.position + motion;
		}
	}

	public class Animation : Component {
		/// <summary>The clip that CrossFade started, until Stop.</summary>
		public string playing;

		public void CrossFade (string animation, float fadeLength) {
			playing = animation;
		}

		public void Stop () {
			playing = null;
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public float pitch = 1;

		public void PlayOneShot (AudioClip clip) {
			Console.WriteLine("PlayOneShot " + clip.name);
		}

		/// <summary>Plays from a new object, which stays in the scene here as a clip has no length.</summary>
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) {
			var source = new GameObject("One shot audio").AddComponent<AudioSource>();
			source.transform.position = position;
			source.PlayOneShot(clip);
		}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public static class Random {
		static readonly System.Random source = new System.Random();

		public static int Range (int min, int max) => source.Next(min, max);
	}

	public static class Application {
		public static void OpenURL (string url) {
			Console.WriteLine("OpenURL " + url);
		}

		public static void Quit () {
			Console.WriteLine("Application.Quit");
			Engine.QuitRequested = true;
		}
	}

	/// <summary>Saved as key=value lines in PlayerPrefs.txt in the working directory.</summary>
	public static class PlayerPrefs {
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values {
			get {
				if (values != null) return values;
				values = new Dictionary<string, string>();
				foreach (var pair in File.Exists(FileName) ? File.ReadAllLines(FileName) : new string[0]) {
					var parts = pair.Split('=', 2);
					if (parts.Length == 2) values[parts[0].Trim()] = parts[1].Trim();
				}
				return values;
			}
		}

		public static string GetString (string key) => Values.TryGetValue(key, out var value) ? value : "";

		public static int GetInt (string key) => int.TryParse(GetString(key), out var value) ? value : 0;

		public static void SetString (string key, string value) {
			Values[key] = value;
			File.WriteAllLines(FileName, Values.Select(p => p.Key + "=" + p.Value));
		}

		public static void SetInt (string key, int value) {
			SetString(key, value.ToString());
		}

		public static void DeleteAll () {
			values = new Dictionary<string, string>();
			File.Delete(FileName);
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// <summary>Closes the open scene and has the host build the named one.</summary>
		public static void LoadScene (string sceneName) {
			Engine.Scene.Clear();
			Engine.SceneName = sceneName;
			Engine.SceneLoader?.Invoke(sceneName);
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
	}
}

namespace UnityEngine.AI {
	/// <summary>Walks straight toward its destination at speed until within stoppingDistance, and not from Stop to Resume.</summary>
	public class NavMeshAgent : MonoBehaviour {
		public float speed = 3.5f;
		public float stoppingDistance;
		public Vector3 velocity;
		Vector3? destination;
		bool stopped;

		public void SetDestination (Vector3 target) {
			destination = target;
		}

		public void Stop () {
			stopped = true;
		}

		public void Resume () {
			stopped = false;
		}

		void Update () {
			if (stopped || destination == null) return;
			var way = destination.Value - transform.position;
			if (way.magnitude > stoppingDistance)
				transform.position = transform.position + way.normalized * Math.Min(speed * Time.deltaTime, way.magnitude);
		}
	}
}
