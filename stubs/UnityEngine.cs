// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement), which
// can't be had here: only the members that the scripts, the example and the tests call. Objects are
// kept in memory and nothing is drawn; SceneManager.RunFrame is the engine's frame loop, driven by the
// host (example/), which registers how each scene is built.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {

	public record struct Vector3 (float x, float y, float z);

	public record struct Quaternion (float x, float y, float z, float w);

	public record struct Color (float r, float g, float b, float a) {
		public static Color green => new Color (0, 1, 0, 1);
	}

	public class Object {
		public string name;

		// Like Unity's, finds only what is on a shown object.
		public static T[] FindObjectsOfType<T> () where T : Object
		{
			return SceneManager.objects.Where (o => o.activeSelf).SelectMany (o => o.components.Prepend<Object> (o)).OfType<T> ().ToArray ();
		}

		public static T FindObjectOfType<T> () where T : Object => FindObjectsOfType<T> ().FirstOrDefault ();
	}

	public class Sprite : Object {
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			SceneManager.objects.Add (this);
			transform = AddComponent<Transform> ();
		}

		public bool activeSelf { get; private set; } = true;

		// No object has a parent here, so it is shown exactly when it is active itself.
		public bool activeInHierarchy => activeSelf;

		public void SetActive (bool value) => activeSelf = value;

		public bool CompareTag (string tag) => this.tag == tag;

		public T AddComponent<T> () where T : Component => (T)AddComponent (typeof (T));

		public Component AddComponent (Type componentType)
		{
			var component = (Component)Activator.CreateInstance (componentType);
			component.name = name;
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		// Calls the method of that name, private ones too, on each component of the object that has it.
		public void SendMessage (string methodName, object value = null)
		{
			foreach (var component in components.ToArray ()) {
				var method = component.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				method?.Invoke (component, BindingFlags.DoNotWrapExceptions, null, method.GetParameters ().Length == 0 ? null : new [] { value }, null);
			}
		}

		// Like Unity's, finds only a shown object.
		public static GameObject FindGameObjectWithTag (string tag) => SceneManager.objects.Find (o => o.activeSelf && o.tag == tag);
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform => gameObject.transform;

		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = new Quaternion (0, 0, 0, 1);
	}

	public class Collider : Component {
	}

	public class WaitForSeconds {
		public readonly float seconds;

		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public class MonoBehaviour : Component {
		// Runs the behaviour's own IEnumerator method of that name at once, up to its first yield.
		public void StartCoroutine (string methodName)
		{
			SceneManager.Resume ((IEnumerator)GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke (this, null));
		}

		public static void print (object message) => Console.WriteLine (message);
	}

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1f;
	}

	public static class AudioListener {
		public static bool pause;
		public static float volume = 1f;
	}

	public static class PlayerPrefs {
		// What the game has saved; the host loads and writes it as the device would keep it.
		public static readonly SortedDictionary<string, string> saved = new SortedDictionary<string, string> ();

		public static int GetInt (string key, int defaultValue = 0) => saved.TryGetValue (key, out var value) && int.TryParse (value, out var number) ? number : defaultValue;

		public static void SetInt (string key, int value) => saved [key] = value.ToString ();

		public static string GetString (string key, string defaultValue = "") => saved.TryGetValue (key, out var value) ? value : defaultValue;

		public static void SetString (string key, string value) => saved [key] = value;
	}

	public static class Application {
		// Cleared by Quit; the host stops running when it is.
		public static bool isPlaying = true;

		public static void OpenURL (string url) => Console.WriteLine ("Application.OpenURL " + url);

		public static void Quit () => isPlaying = false;
	}
}

namespace UnityEngine.SocialPlatforms {
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text;
	}

	public class Image : Component {
		public Sprite sprite;
		public Color color = new Color (1, 1, 1, 1);
	}

	public class Button : Component {
		public bool interactable = true;

		public Image image => GetComponent<Image> ();
	}

	public class Slider : Component {
		float current;

		public float value {
			get => current;
			set => current = Math.Clamp (value, 0f, 1f);
		}
	}
}

namespace UnityEngine.SceneManagement {

	public struct Scene {
		public string name;
	}

	public static class SceneManager {
		// How the host builds each scene of the build, by the scene's name.
		public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action> ();
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly List<Routine> routines = new List<Routine> ();
		static readonly HashSet<GameObject> started = new HashSet<GameObject> ();
		static string current, next;

		class Routine {
			public IEnumerator steps;
			public float wait;
		}

		public static Scene GetActiveScene () => new Scene { name = current };

		// Takes effect at the end of the current frame.
		public static void LoadScene (string sceneName) => next = sceneName;

		// One frame of the engine's loop, the given real seconds long.
		public static void RunFrame (float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			var waiting = routines.ToArray ();
			foreach (var o in objects.ToArray ()) {
				if (o.activeSelf && started.Add (o))
					o.SendMessage ("Start");
			}
			foreach (var o in objects.ToArray ()) {
				if (o.activeSelf)
					o.SendMessage ("Update");
			}
			foreach (var routine in waiting) {
				routine.wait -= Time.deltaTime;
				if (routine.wait <= 0) {
					routines.Remove (routine);
					Resume (routine.steps);
				}
			}
			if (next == null)
				return;
			current = next;
			next = null;
			objects.Clear ();
			routines.Clear ();
			started.Clear ();
			builders [current] ();
			foreach (var o in objects.ToArray ()) {
				if (o.activeSelf)
					o.SendMessage ("Awake");
			}
		}

		internal static void Resume (IEnumerator steps)
		{
			if (steps.MoveNext ())
				routines.Add (new Routine { steps = steps, wait = (steps.Current as WaitForSeconds)?.seconds ?? 0 });
		}
	}
}
