/*
 * Drives Menu_Scene by calling Menu_Script's public methods as taps, and checks panels, saved
 * prefs, button states and sprites, and what the ad plug-ins and OpenURL print. Scene changes are
 * followed with Program.Wait, allowing one frame before Loading_Scene appears.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests : Fresh {

	[Fact]
	public void First_menu_grants_2500_coins_once ()
	{
		// With empty prefs, the first menu shows the reward panel, grants 2500 coins and hides the
		// panel between 2.9 and 3.1 s later.
		var menu = Open<Menu_Script> ("Menu_Scene");
		Assert.True (menu.RewardPanel.activeSelf);
		Assert.Equal (2500, PlayerPrefs.GetInt ("Score"));
		Assert.Equal ("2500", menu.Points.text);
		Program.Wait (2.9f);
		Assert.True (menu.RewardPanel.activeSelf);
		Program.Wait (0.2f);
		Assert.False (menu.RewardPanel.activeSelf);

		// A saved score, here 100, means no reward and no change to the score.
		PlayerPrefs.SetInt ("Score", 100);
		menu = Open<Menu_Script> ("Menu_Scene");
		Assert.False (menu.RewardPanel.activeSelf);
		Assert.Equal (100, PlayerPrefs.GetInt ("Score"));

		PlayerPrefs.saved.Clear ();
		// Ok hides the reward panel at once.
		Open<Menu_Script> ("Menu_Scene").Ok ();
		Assert.False (Object.FindObjectOfType<Menu_Script> ().RewardPanel.activeSelf);
	}

	[Fact]
	public void Menu_unlocks_the_levels_up_to_the_last_chosen ()
	{
		// With Level_Number 3 and Lock_Number 1, the lock is raised to 3: buttons 0 to 2 open, the
		// icons from 3 on stay locked, and button 2 is green.
		PlayerPrefs.SetInt ("Level_Number", 3);
		PlayerPrefs.SetInt ("Lock_Number", 1);
		var menu = Open<Menu_Script> ("Menu_Scene");
		Assert.Equal (3, PlayerPrefs.GetInt ("Lock_Number"));
		for (int i = 0; i < 5; i++) {
			Assert.Equal (i < 3, menu.LevelsBtn [i].interactable);
			Assert.Equal (i >= 3, menu.LevelsLockicon [i].activeSelf);
			Assert.Equal (i == 2, menu.LevelsBtn [i].image.color == Color.green);
		}
	}

	[Fact]
	public void Planes_sell_only_for_more_than_their_price ()
	{
		var menu = Open<Menu_Script> ("Menu_Scene");
		var buys = new Action[] { menu.Char2_Selection, menu.Char3_Selection, menu.Char4_Selection, menu.Char5_Selection };
		var buttons = new[] { menu.Plnbt2, menu.Plnbt3, menu.Plnbt4, menu.Plnbt5 };
		for (int i = 0; i < 4; i++) {
			// Prices are 10000, 15000, 20000 and 25000. A score equal to the price is refused and
			// shows the not-enough text for under 2.1 s, while one coin more buys the plane,
			// leaves 1, saves Plane2 to Plane5 as 1 and hides its buy button.
			int price = 10000 + 5000 * i;
			PlayerPrefs.SetInt ("Score", price);
			buys [i] ();
			Assert.Equal (price, PlayerPrefs.GetInt ("Score"));
			Assert.True (buttons [i].activeSelf);
			Assert.True (menu.enoughcoinstext.activeSelf);
			Program.Wait (2.1f);
			Assert.False (menu.enoughcoinstext.activeSelf);

			PlayerPrefs.SetInt ("Score", price + 1);
			buys [i] ();
			Assert.Equal (1, PlayerPrefs.GetInt ("Score"));
			Assert.Equal (1, PlayerPrefs.GetInt ("Plane" + (i + 2)));
			Assert.False (buttons [i].activeSelf);
		}
		// Reopening the menu keeps the buy buttons of bought planes hidden.
		menu = Open<Menu_Script> ("Menu_Scene");
		Assert.All (new[] { menu.Plnbt2, menu.Plnbt3, menu.Plnbt4, menu.Plnbt5 }, b => Assert.False (b.activeSelf));
	}

	[Fact]
	public void Plane_choice_walks_the_five_planes_and_goes_back ()
	{
		var menu = Open<Menu_Script> ("Menu_Scene");
		menu.Play ();
		Assert.False (menu.main_panel.activeSelf);
		Assert.True (menu.char_panel.activeSelf && menu.Charactors [0].activeSelf);
		// Next walks from plane 0 to 4, after which next is disabled and previous enabled; walking
		// back reverses both.
		for (int i = 1; i < 5; i++) {
			menu.Char_Next ();
			Assert.False (menu.Charactors [i - 1].activeSelf);
			Assert.True (menu.Charactors [i].activeSelf);
		}
		Assert.False (menu.nextchrbtn.interactable);
		Assert.True (menu.prevchrbtn.interactable);
		for (int i = 3; i >= 0; i--) {
			menu.Char_Prev ();
			Assert.False (menu.Charactors [i + 1].activeSelf);
			Assert.True (menu.Charactors [i].activeSelf);
		}
		Assert.True (menu.nextchrbtn.interactable);
		Assert.False (menu.prevchrbtn.interactable);

		// One Next, then Char_Selection, saves plane 1 and opens the level panel.
		menu.Char_Next ();
		menu.Char_Selection ();
		Assert.Equal (1, PlayerPrefs.GetInt ("Charactor"));
		Assert.False (menu.char_panel.activeSelf);
		Assert.True (menu.lev_panel.activeSelf);
		menu.Back_Char ();
		Assert.True (menu.char_panel.activeSelf);
		Assert.False (menu.lev_panel.activeSelf);
		menu.Back_Menu ();
		Assert.True (menu.main_panel.activeSelf);
		Assert.False (menu.char_panel.activeSelf);
	}

	[Fact]
	public void Level_choice_reaches_the_game_through_the_loading_scene ()
	{
		Open<Menu_Script> ("Menu_Scene").Level_Selection (4);
		Assert.Equal (4, PlayerPrefs.GetInt ("Level_Number"));
		// One frame brings Loading_Scene, and 3.2 s more brings the game with level 4 shown.
		Program.Wait (0.02f);
		Assert.Equal ("Loading_Scene", Scene);
		Program.Wait (3.2f);
		Assert.Equal ("Game_Scene", Scene);
		Assert.True (Object.FindObjectOfType<Game_Script> ().Levels [4].activeSelf);
	}

	[Fact]
	public void Quit_asks_first ()
	{
		var menu = Open<Menu_Script> ("Menu_Scene");
		menu.Quit ();
		Assert.False (menu.main_panel.activeSelf);
		Assert.True (menu.quit_panel.activeSelf);
		menu.No ();
		Assert.True (menu.main_panel.activeSelf);
		Assert.False (menu.quit_panel.activeSelf);
		Assert.True (Application.isPlaying);
		menu.Yes ();
		Assert.False (Application.isPlaying);
	}

	[Fact]
	public void Sound_is_turned_off_in_the_menu_and_on_in_the_game ()
	{
		var menu = Open<Menu_Script> ("Menu_Scene");
		// The button shows the opposite of the state, so sound off shows SOn. The third call
		// leaves sound off, and the static SoundOff carries it into Game_Scene, where Sound turns
		// it back on.
		menu.Sound ();
		Assert.Equal (0, AudioListener.volume);
		Assert.Same (menu.SOn, menu.SoundBt.image.sprite);
		menu.Sound ();
		Assert.Equal (1, AudioListener.volume);
		Assert.Same (menu.SOff, menu.SoundBt.image.sprite);
		menu.Sound ();

		menu.Level_Selection (0);
		// 3.3 s covers the frame to Loading_Scene and its 3 s wait.
		Program.Wait (3.3f);
		var game = Object.FindObjectOfType<Game_Script> ();
		Assert.Equal (0, AudioListener.volume);
		Assert.Same (game.SOff, game.SoundBt.image.sprite);
		game.Sound ();
		Assert.False (Menu_Script.SoundOff);
		Assert.Equal (1, AudioListener.volume);
		Assert.Same (game.SOn, game.SoundBt.image.sprite);
	}

	[Fact]
	public void Rate_us_and_More_open_the_store ()
	{
		var menu = Open<Menu_Script> ("Menu_Scene");
		menu.Rateus ();
		menu.More ();
		Assert.Contains ("OpenURL https://play.google.com/store/apps/details?id=", printed.ToString ());
		Assert.Contains ("OpenURL https://play.google.com/store/apps/developer?id=", printed.ToString ());
	}

	[Fact]
	public void Ads_are_asked_for_unless_unlocked ()
	{
		// The four entries are the menu, the level's start, Pause and the time-up; with ADSUNLOCK
		// 1, no entry mentions "show" in any letter case.
		var asked = AdsAskedFor (0);
		Assert.Contains ("Admob showBannerRelative 300x250 TOP_LEFT 0 defaultBanner", asked [0]);
		Assert.Contains ("Admob showNativeBannerRelative 320x50 TOP_LEFT 0", asked [1]);
		Assert.Contains ("StartApp showAd", asked [2]);
		Assert.Contains ("StartApp showAd", asked [3]);
		Assert.All (AdsAskedFor (1), s => Assert.DoesNotContain ("show", s, StringComparison.OrdinalIgnoreCase));
	}

	// What the stand-ins print at the menu, a level's start, Pause and the time-up.
	List<string> AdsAskedFor (int adsUnlock)
	{
		PlayerPrefs.SetInt ("ADSUNLOCK", adsUnlock);
		var asked = new List<string> ();
		Game_Script game = null;
		// Output is cleared before each step, so each entry holds only that step's lines; the last
		// step resumes at time scale 1 and waits 103 s, past the 100 s limit.
		foreach (var step in new Action[] { () => Open<Menu_Script> ("Menu_Scene"), () => game = Open<Game_Script> ("Game_Scene"), () => game.Pause (), () => { game.Resume (); Program.Wait (103); } }) {
			printed.GetStringBuilder ().Clear ();
			step ();
			asked.Add (printed.ToString ());
		}
		return asked;
	}
}
