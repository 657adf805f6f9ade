/*
 * Drives Game_Scene through Game_Script's and Parking_Script's public methods, with Program.Wait
 * running frames and Program.Enter sending collisions, and checks panels, prefs, time scale, the
 * RCC steering flags and where the shown plane stands. Each test starts from the empty prefs and
 * reset statics that Fresh leaves, and Open rebuilds the scene, so a loop may open it again after
 * changing the prefs.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class GameTests : Fresh {

	/// <summary>
	/// A mode sets both RCC flags and names two sprites: the mode image's, and the button's, which
	/// carries a "b" prefix.
	/// </summary>
	static void AssertMode (Game_Script game, string mode, bool wheel, bool tilt)
	{
		Assert.Equal (wheel, RCC_Settings.instance.useSteeringWheelForSteering);
		Assert.Equal (tilt, RCC_Settings.instance.useAccelerometerForSteering);
		Assert.Equal (mode, game.ChangeModeImage.sprite.name);
		Assert.Equal ("b" + mode, game.ChangeMode.image.sprite.name);
	}

	/// <summary>
	/// Exactly one of the 20 levels is shown, and the shown plane stands on that level's start
	/// point, whose pose AddScenes made different for each index.
	/// </summary>
	static void AssertAtStart (Game_Script game, int level)
	{
		var plane = GameObject.FindGameObjectWithTag ("Player");
		Assert.Equal (new[] { level }, Enumerable.Range (0, 20).Where (i => game.Levels [i].activeSelf));
		Assert.Equal (game.StartPosition [level].position, plane.transform.position);
		Assert.Equal (game.StartPosition [level].rotation, plane.transform.rotation);
	}

	[Fact]
	public void Level_starts_with_the_saved_plane_level_and_mode ()
	{
		PlayerPrefs.SetInt ("Charactor", 2);
		PlayerPrefs.SetInt ("Level_Number", 7);
		// The scene is reopened for each mode so the saved Mode is read again, while plane 2 and
		// level 7 stay the same throughout.
		foreach (var (mode, wheel, tilt) in new[] { ("Steering", true, false), ("Tilt", false, true), ("LeftRight", false, false) }) {
			PlayerPrefs.SetString ("Mode", mode);
			var game = Open<Game_Script> ("Game_Scene");
			AssertMode (game, mode, wheel, tilt);
			Assert.Same (game.Charactors [2], GameObject.FindGameObjectWithTag ("Player"));
			AssertAtStart (game, 7);
		}
		var timer = Object.FindObjectOfType<Game_Script> ().Timer;
		Assert.Equal ("100 Sec", timer.text);
		// 50 frames at time scale 1 take one second off the timer.
		Program.Wait (1);
		Assert.Equal ("99 Sec", timer.text);
	}

	[Fact]
	public void Time_up_shows_the_failed_panel_about_2_5_s_later ()
	{
		var game = Open<Game_Script> ("Game_Scene");
		// 99.8 s is 4990 frames, just short of the 100 s limit; the next 10 frames reach it.
		Program.Wait (99.8f);
		Assert.False (game.timeup_panel.activeSelf);
		Program.Wait (0.2f);
		Assert.True (game.timeup_panel.activeSelf);
		Assert.Equal (0.001f, Time.timeScale);
		// Clearing the output first leaves only what follows the time-up, where StartApp must be
		// asked to show exactly one ad.
		printed.GetStringBuilder ().Clear ();
		Program.Wait (2.2f);
		Assert.False (game.LevelFailedPanel.activeSelf);
		Program.Wait (0.4f);
		Assert.True (game.LevelFailedPanel.activeSelf);
		Assert.True (AudioListener.pause);
		Program.Wait (10);
		Assert.Single (Regex.Matches (printed.ToString (), "StartApp showAd"));
	}

	[Fact]
	public void Control_Mode_goes_Tilt_LeftRight_Steering_and_round ()
	{
		var game = Open<Game_Script> ("Game_Scene");
		foreach (var (mode, wheel, tilt) in new[] { ("Tilt", false, true), ("LeftRight", false, false), ("Steering", true, false), ("Tilt", false, true) }) {
			game.Control_Mode ();
			Assert.Equal (mode, PlayerPrefs.GetString ("Mode"));
			AssertMode (game, mode, wheel, tilt);
		}
	}

	[Fact]
	public void Settings_slow_time_until_cancelled ()
	{
		var game = Open<Game_Script> ("Game_Scene");
		game.Setting ();
		Assert.True (game.settingPanel.activeSelf);
		Assert.Equal (0.001f, Time.timeScale);
		game.Cancel_Setting ();
		Assert.False (game.settingPanel.activeSelf);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void Pause_slows_time_and_audio_until_Resume ()
	{
		var game = Open<Game_Script> ("Game_Scene");
		game.Pause ();
		Assert.True (game.PausePanel.activeSelf);
		Assert.True (AudioListener.pause);
		Assert.Equal (0.001f, Time.timeScale);
		game.Resume ();
		Assert.False (game.PausePanel.activeSelf);
		Assert.False (AudioListener.pause);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void Camera_change_goes_round_the_four_cameras ()
	{
		var game = Open<Game_Script> ("Game_Scene");
		var cameras = new[] { game.Camera1, game.Camera2, game.Camera3, game.Camera4 };
		foreach (int shown in new[] { 1, 2, 3, 0 }) {
			game.Camera_change ();
			Assert.Equal (new[] { shown }, Enumerable.Range (0, 4).Where (i => cameras [i].activeSelf));
		}
	}

	[Fact]
	public void Retry_and_Restart_replay_the_level_and_Home_and_NextLev_reach_the_menu ()
	{
		// Pause runs first, so each exit starts at time scale 0.001; one frame later the loading
		// scene is up, and 3.2 s after that the same level is back.
		foreach (var (leave, level) in new (Action<Game_Script>, int)[] { (g => g.Retry (), 5), (g => g.Restart (), 0), (g => g.Restart (), 5) }) {
			PlayerPrefs.SetInt ("Level_Number", level);
			var game = Open<Game_Script> ("Game_Scene");
			game.Pause ();
			leave (game);
			Program.Wait (0.02f);
			Assert.Equal ("Loading_Scene", Scene);
			Program.Wait (3.2f);
			Assert.Equal ("Game_Scene", Scene);
			AssertAtStart (Object.FindObjectOfType<Game_Script> (), level);
		}

		// NextLev goes to the menu directly, without the loading scene, with the level panel open.
		Object.FindObjectOfType<Game_Script> ().NextLev ();
		Program.Wait (0.04f);
		var menu = Object.FindObjectOfType<Menu_Script> ();
		Assert.True (menu.lev_panel.activeSelf);
		Assert.False (menu.main_panel.activeSelf);

		Open<Game_Script> ("Game_Scene").Home ();
		Program.Wait (0.02f);
		Assert.Equal ("Loading_Scene", Scene);
		Program.Wait (6.2f);
		menu = Object.FindObjectOfType<Menu_Script> ();
		Assert.True (menu.main_panel.activeSelf);
		Assert.False (menu.lev_panel.activeSelf);
	}

	[Fact]
	public void Only_the_body_parks ()
	{
		var parking = Open<Parking_Script> ("Game_Scene");
		// A collider tagged Wing leaves the effects hidden; only Body turns them on.
		Program.Enter ("Wing");
		Assert.False (parking.effects_obj.activeSelf);
		Program.Enter ("Body");
		Assert.True (parking.effects_obj.activeSelf);
	}
}
