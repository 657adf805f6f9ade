// The engine's part for the game's scripts, in place of Unity and the scenes: builds each scene's
// objects with the scripts' public fields filled in, runs the frames, turns typed taps into calls of
// the scripts' public methods, and prints the screen as text after each command.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program {

	/// <summary>
	/// One frame is 0.02 s, so Wait(1) runs 50 frames, each with a Time.deltaTime of 0.02 times
	/// Time.timeScale.
	/// </summary>
	const float Frame = 1f / 50;
	/// <summary>
	/// Objects made for these field names start inactive, as panels do, so Print and
	/// FindObjectOfType skip them until a script shows them; the check uses the field name, so
	/// every element of Charactors starts hidden too.
	/// </summary>
	static readonly string[] hidden = { "Charactors", "Levels", "effects_obj", "enoughcoinstext", "Camera2", "Camera3", "Camera4" };

	public static void Main ()
	{
		// The builders must be in place before the first frame, since RunFrame builds a loaded
		// scene by looking its name up in them.
		AddScenes ();
		if (File.Exists ("PlayerPrefs.txt")) {
			// Each line is split at its first '=' only, so a saved value may itself contain '='.
			foreach (var pair in File.ReadAllLines ("PlayerPrefs.txt").Select (l => l.Split ('=', 2)))
				PlayerPrefs.saved [pair [0]] = pair [1];
		}
		// LoadScene only records the name; this first frame finds no objects, then builds
		// Loading_Scene and sends Awake, so Start waits for the next frame.
		SceneManager.LoadScene ("Loading_Scene");
		SceneManager.RunFrame (Frame);
		Print ();
		string line;
		// The loop ends at the end of input, or when a script's call to Application.Quit clears
		// isPlaying.
		while (Application.isPlaying && (line = Console.ReadLine ()) != null) {
			try {
				Command (line.Split (' ', StringSplitOptions.RemoveEmptyEntries));
				SceneManager.RunFrame (Frame);
			} catch (Exception e) {
				// A failing command or frame is reported and the session goes on; the prefs are
				// still written and the screen printed.
				Console.WriteLine ("\"" + line + "\" failed: " + e.Message);
			}
			File.WriteAllLines ("PlayerPrefs.txt", PlayerPrefs.saved.Select (p => p.Key + "=" + p.Value));
			Print ();
		}
	}

	public static void AddScenes ()
	{
		// Menu_Scene starts with only the first level button tappable, the first lock icon hidden
		// and the previous-plane button disabled.
		SceneManager.builders ["Loading_Scene"] = () => Build<Loading_Script> ();
		SceneManager.builders ["Menu_Scene"] = () => {
			var menu = Build<Menu_Script> ();
			foreach (var button in menu.LevelsBtn.Skip (1))
				button.interactable = false;
			menu.LevelsLockicon [0].SetActive (false);
			menu.prevchrbtn.interactable = false;
		};
		SceneManager.builders ["Game_Scene"] = () => {
			var game = Build<Game_Script> ();
			// Every plane is tagged Player, but the planes start hidden, so FindGameObjectWithTag
			// finds only the one a script shows.
			foreach (var plane in game.Charactors)
				plane.tag = "Player";
			// Each start point gets its own pose: index 0 stands at (10, 0, 0) turned by sin 0.1
			// about y, and index 1 at (20, 0, 5) by sin 0.2. Sine and cosine of one angle keep the
			// quaternion at unit length.
			for (int i = 0; i < game.StartPosition.Length; i++) {
				game.StartPosition [i].position = new Vector3 (10 * (i + 1), 0, 5 * i);
				game.StartPosition [i].rotation = new Quaternion (0, MathF.Sin ((i + 1) / 10f), 0, MathF.Cos ((i + 1) / 10f));
			}
			Build<Parking_Script> ();
		};
	}

	// The script's object, with each public field filled with a new object named after it.
	static T Build<T> () where T : MonoBehaviour
	{
		var script = new GameObject (typeof (T).Name).AddComponent<T> ();
		// Inherited fields stay unset. Arrays get 5 items for Charactors and 20 otherwise, named
		// like "Levels[3]".
		foreach (var field in typeof (T).GetFields (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
			if (field.FieldType.IsArray) {
				var items = Array.CreateInstance (field.FieldType.GetElementType (), field.Name == "Charactors" ? 5 : 20);
				for (int i = 0; i < items.Length; i++)
					items.SetValue (Make (field.FieldType.GetElementType (), field.Name + "[" + i + "]", field.Name), i);
				field.SetValue (script, items);
			} else {
				field.SetValue (script, Make (field.FieldType, field.Name, field.Name));
			}
		}
		return script;
	}

	static object Make (Type type, string name, string fieldName)
	{
		if (type == typeof (Sprite))
			return new Sprite { name = name };
		var o = new GameObject (name);
		// A field whose name contains "panel" in any letter case, such as RewardPanel, or one
		// listed in hidden starts inactive.
		o.SetActive (!fieldName.ToLower ().Contains ("panel") && !hidden.Contains (fieldName));
		if (type == typeof (GameObject))
			return o;
		if (type == typeof (Transform))
			return o.transform;
		// A button gets an Image first, so Button.image, which looks it up on the same object,
		// finds one.
		if (type == typeof (Button))
			o.AddComponent<Image> ();
		return o.AddComponent (type);
	}

	// S seconds of frames.
	public static void Wait (float seconds)
	{
		// Seconds are rounded to whole frames: Wait(0.04) runs 2 frames and Wait(99.8) runs 4990.
		for (int i = 0; i < Math.Round (seconds / Frame); i++)
			SceneManager.RunFrame (Frame);
	}

	// A collider tagged so enters the parking place's trigger.
	public static void Enter (string tag)
	{
		var body = new GameObject (tag) { tag = tag };
		// If no Parking_Script is shown, FindObjectOfType gives null and this call throws.
		Object.FindObjectOfType<Parking_Script> ().gameObject.SendMessage ("OnTriggerEnter", body.AddComponent<Collider> ());
	}

	static void Command (string[] words)
	{
		if (words.Length == 0)
			return;
		if (words [0] == "wait") {
			Wait (float.Parse (words [1], CultureInfo.InvariantCulture));
			return;
		}
		if (words [0] == "enter") {
			Enter (words [1]);
			return;
		}
		var menu = Object.FindObjectOfType<Menu_Script> ();
		// The menu's script is used if it is shown, else the game's; in Loading_Scene neither is,
		// so every name is refused.
		var script = (MonoBehaviour)menu ?? Object.FindObjectOfType<Game_Script> ();
		var method = script?.GetType ().GetMethod (words [0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
		if (method == null) {
			Console.WriteLine ("No button " + words [0] + " here.");
			return;
		}
		// A method with parameters gets one int parsed from the second word, so "Level_Selection
		// 4" passes 4; a missing word throws, and Main reports it.
		var args = method.GetParameters ().Length == 0 ? null : new object[] { int.Parse (words [1]) };
		// Only these three taps are checked against their button, so a disabled next, previous or
		// level button refuses the tap; level numbers outside 0 to 19 throw.
		var button = menu == null ? null : words [0] == "Char_Next" ? menu.nextchrbtn : words [0] == "Char_Prev" ? menu.prevchrbtn : words [0] == "Level_Selection" ? menu.LevelsBtn [(int)args [0]] : null;
		if (button != null && !button.interactable) {
			Console.WriteLine ("The button of " + string.Join (" ", words) + " is not interactable.");
			return;
		}
		// DoNotWrapExceptions lets the script's own exception reach Main with its own message.
		method.Invoke (script, BindingFlags.DoNotWrapExceptions, null, args, null);
	}

	static void Print ()
	{
		Console.WriteLine ("== " + SceneManager.GetActiveScene ().name);
		Console.WriteLine ("shown: " + string.Join (", ", Object.FindObjectsOfType<GameObject> ().Select (o => o.name)));
		foreach (var text in Object.FindObjectsOfType<Text> ())
			Console.WriteLine (text.name + ": " + text.text);
		foreach (var slider in Object.FindObjectsOfType<Slider> ())
			Console.WriteLine (slider.name + ": " + slider.value.ToString ("0.00", CultureInfo.InvariantCulture));
		var images = Object.FindObjectsOfType<Image> ();
		Console.WriteLine ("sprites: " + string.Join (", ", images.Where (i => i.sprite != null).Select (i => i.name + "=" + i.sprite.name)));
		Console.WriteLine ("interactable: " + string.Join (", ", Object.FindObjectsOfType<Button> ().Where (b => b.interactable).Select (b => b.name)));
		// The color must equal Color.green exactly, field by field.
		Console.WriteLine ("green: " + string.Join (", ", images.Where (i => i.color == Color.green).Select (i => i.name)));
		var plane = GameObject.FindGameObjectWithTag ("Player");
		if (plane != null)
			Console.WriteLine ("plane: " + plane.name + " at " + plane.transform.position + ", " + plane.transform.rotation);
		// The steering flags are printed only while Game_Script is shown.
		if (Object.FindObjectOfType<Game_Script> () != null)
			Console.WriteLine ("steering wheel: " + RCC_Settings.instance.useSteeringWheelForSteering + ", accelerometer: " + RCC_Settings.instance.useAccelerometerForSteering);
		Console.WriteLine ("time scale: " + Time.timeScale.ToString (CultureInfo.InvariantCulture) + ", volume: " + AudioListener.volume + ", pause: " + AudioListener.pause);
		Console.WriteLine ("prefs: " + string.Join (", ", PlayerPrefs.saved.Select (p => p.Key + "=" + p.Value)));
		Console.WriteLine ();
	}
}
