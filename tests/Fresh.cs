using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// The scripts and the engine share static state.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh run of the game: empty prefs, the scripts' static flags as a start
/// leaves them, and what the stand-ins print kept in printed.
/// </summary>
public abstract class Fresh {

	protected readonly StringWriter printed = new StringWriter ();

	protected Fresh ()
	{
		Program.AddScenes ();
		PlayerPrefs.saved.Clear ();
		Loading_Script.Loading_Lev = Menu_Script.LevNext = Menu_Script.SoundOff = Game_Script.TimeStop = false;
		RCC_Settings.instance.useSteeringWheelForSteering = RCC_Settings.instance.useAccelerometerForSteering = false;
		Time.timeScale = AudioListener.volume = 1;
		AudioListener.pause = false;
		Application.isPlaying = true;
		Console.SetOut (printed);
	}

	protected static string Scene => SceneManager.GetActiveScene ().name;

	// Loads the scene through the engine's loop and runs its first frame.
	protected static T Open<T> (string scene) where T : MonoBehaviour
	{
		SceneManager.LoadScene (scene);
		Program.Wait (0.04f);
		return Object.FindObjectOfType<T> ();
	}
}
