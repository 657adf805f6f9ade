/*
 * Drives the menu scene. Start grants a one-time starting score, unlocks level buttons up to
 * Lock_Number, opens on the level panel when LevNext is set, and hides the buy buttons for planes
 * already owned. Handlers move between the main, character, level and quit panels. They buy planes
 * by deducting from Score, save the chosen character and level in PlayerPrefs for Game_Script to
 * read, and start Loading_Scene. SoundOff is a static shared with Game_Script.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SocialPlatforms;
using StartApp;

using admob;

public class Menu_Script : MonoBehaviour {

	public GameObject main_panel,char_panel,lev_panel,quit_panel,RewardPanel;
	public GameObject[] Charactors;
	/// <summary>
	/// The character shown on the character panel. Char_Next and Char_Prev keep it within 0 to 4 by
	/// disabling the matching button at each end.
	/// </summary>
	int index;
	public Button[] LevelsBtn;
	public GameObject[] LevelsLockicon;
	public Button nextchrbtn,prevchrbtn;
	public static bool LevNext;
	public GameObject UnlockCharactor1,UnlockCharactor2;
	public Button SoundBt;
	public Sprite SOn,SOff;
	/// <summary>
	/// A static that is not written to PlayerPrefs, so it starts false on each app run.
	/// </summary>
	public static bool SoundOff;
	public Text Points;
	public GameObject Plnbt2, Plnbt3, Plnbt4, Plnbt5, enoughcoinstext;
	void Start () 
	{
		main_panel.SetActive (true);


		// A missing "Reward" key reads as 0 on first run. Score is set to 2500, not added to.
		// GetReward or Ok then hides the panel.
		if (PlayerPrefs.GetInt ("Reward") == 0) {
			RewardPanel.SetActive (true);
			PlayerPrefs.SetInt ("Score", 2500);
			PlayerPrefs.SetInt ("Reward", 1);
			StartCoroutine ("GetReward");
		}
		// This raises Lock_Number to at least the last chosen level. For example, Lock_Number 2
		// and Level_Number 5 give 5, which enables buttons 0 to 4.
		if (PlayerPrefs.GetInt ("Lock_Number") < PlayerPrefs.GetInt ("Level_Number")) {
			PlayerPrefs.SetInt ("Lock_Number", PlayerPrefs.GetInt ("Level_Number"));
		}

		// The last unlocked button is tinted green. The check against 0 avoids index -1.
		if (PlayerPrefs.GetInt ("Lock_Number") > 0) {
			LevelsBtn [PlayerPrefs.GetInt ("Lock_Number") - 1].GetComponent<Image> ().color = Color.green;
		}

		for (int i = 0;  i < PlayerPrefs.GetInt ("Lock_Number"); i++) {
			LevelsBtn [i].interactable = true;
			LevelsLockicon [i].SetActive (false);
		}

		if (LevNext == true) {
			main_panel.SetActive (false);
			lev_panel.SetActive (true);
		} else  {
			main_panel.SetActive (true);
		}

		if (SoundOff == false) {
			AudioListener.volume = 1f;
			SoundBt.image.sprite = SOff;
		}
		else 
		{
			AudioListener.volume = 0f;
			SoundBt.image.sprite = SOn;
		}
		if (PlayerPrefs.GetInt ("Plane2") == 1) {
			Plnbt2.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Plane3") == 1) {
			Plnbt3.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Plane4") == 1) {
			Plnbt4.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Plane5") == 1) {
			Plnbt5.SetActive (false);
		}


		if (PlayerPrefs.GetInt ("ADSUNLOCK") == 0) {
			Admob.Instance ().showBannerRelative (admob.AdSize.MediumRectangle, admob.AdPosition.TOP_LEFT, 0, "defaultBanner");
		}
	}
	IEnumerator GetReward()
	{
		yield return new WaitForSeconds (3f);
		RewardPanel.SetActive (false);
	}
	void Update()
	{
		// Score is read every frame, so purchases show up at once.
		Points.text =  string.Empty + PlayerPrefs.GetInt ("Score");
	}
	public void Ok()
	{
		RewardPanel.SetActive (false);
		PlayerPrefs.SetInt ("Reward", 1);
	}
	public void Play()
	{
		main_panel.SetActive (false);
		char_panel.SetActive (true);
		Charactors [index].SetActive (true);

		if (PlayerPrefs.GetInt ("ADSUNLOCK") == 0) {
			Admob.Instance ().showBannerRelative (admob.AdSize.Banner, admob.AdPosition.TOP_LEFT, 0, "defaultBanner");
		}



	}
	public void Rateus()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.aeroplane.parking.free.apps");
	}
	public void More()
	{
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
	}
	public void Sound()
	{
		SoundOff = !SoundOff;
		if (SoundOff == false) {
			AudioListener.volume =1f;
			SoundBt.image.sprite = SOff;
		}
		else 
		{
			AudioListener.volume = 0f;
			SoundBt.image.sprite = SOn;
		}

	}
	public void Quit()
	{
		main_panel.SetActive (false);
		quit_panel.SetActive (true);

	}
	public void Char2_Selection()
	{
		// The test is strictly greater than: a Score of exactly 10000 is not enough. A Score of
		// 12000 leaves 2000 and sets Plane2 to 1.
		if (PlayerPrefs.GetInt("Score") >10000)
		{
		
			PlayerPrefs.SetInt ("Score", PlayerPrefs.GetInt ("Score") - 10000);
			PlayerPrefs.SetInt ("Plane2", 1);
			Plnbt2.SetActive (false);

			
		} else {
			enoughcoinstext.SetActive (true);
			StartCoroutine ("HideEnoughCoinsText");
		}
	}
	public void Char3_Selection()
	{
		if (PlayerPrefs.GetInt ("Score") > 15000) {
			PlayerPrefs.SetInt ("Score", PlayerPrefs.GetInt ("Score") - 15000);
			PlayerPrefs.SetInt("Plane3", 1);
			Plnbt3.SetActive (false);

		}else {
			enoughcoinstext.SetActive (true);
			StartCoroutine ("HideEnoughCoinsText");
		}
		
	}
	public void Char4_Selection()
	{
		if (PlayerPrefs.GetInt ("Score") > 20000) {
			PlayerPrefs.SetInt ("Score", PlayerPrefs.GetInt ("Score") - 20000);
			PlayerPrefs.SetInt("Plane4", 1);
			Plnbt4.SetActive (false);

		}else {
			enoughcoinstext.SetActive (true);
			StartCoroutine ("HideEnoughCoinsText");
		}
	}
	public void Char5_Selection()
	{
		if (PlayerPrefs.GetInt ("Score") > 25000) {
			PlayerPrefs.SetInt ("Score", PlayerPrefs.GetInt ("Score") - 25000);
			PlayerPrefs.SetInt("Plane5", 1);
			Plnbt5.SetActive (false);

		}else {
			enoughcoinstext.SetActive (true);
			StartCoroutine ("HideEnoughCoinsText");
		}
	}
	IEnumerator HideEnoughCoinsText()
	{
		yield return new WaitForSeconds (2f);
		enoughcoinstext.SetActive (false);
	}
	public void Char_Selection()
	{
		// Game_Script.Awake reads this value to activate the matching character.
		if (index == 0) {
			PlayerPrefs.SetInt ("Charactor", 0);
		} else if (index == 1) {
			PlayerPrefs.SetInt ("Charactor", 1);
		} else if (index == 2) {
			PlayerPrefs.SetInt ("Charactor", 2);
		} else if (index == 3) {
			PlayerPrefs.SetInt ("Charactor", 3);
		} else if (index == 4) {
			PlayerPrefs.SetInt ("Charactor", 4);
		}
		char_panel.SetActive (false);
		lev_panel.SetActive (true);

		if (PlayerPrefs.GetInt ("ADSUNLOCK") == 0) {
			Admob.Instance ().showBannerRelative (admob.AdSize.MediumRectangle, admob.AdPosition.TOP_LEFT, 0, "defaultBanner");
		}
	}
	public void Char_Next()
	{
		Charactors [index].SetActive (false);
		index++;
		// 4 is the last index of Charactors.
		if (index == 4) {
			nextchrbtn.interactable = false;
			prevchrbtn.interactable = true;
		} 
		else 
		{
			nextchrbtn.interactable = true;
			prevchrbtn.interactable = true;
		}
		Charactors [index].SetActive (true);
	}
	public void Char_Prev()
	{
		Charactors [index].SetActive (false);
		index--;
		if (index == 0) {
			prevchrbtn.interactable = false;
			nextchrbtn.interactable = true;
		} else {
			prevchrbtn.interactable = true;
			nextchrbtn.interactable = true;
		}
		Charactors [index].SetActive (true);
	}
	public void Back_Menu()
	{
		main_panel.SetActive (true);
		char_panel.SetActive (false);
		quit_panel.SetActive (false);

		if (PlayerPrefs.GetInt ("ADSUNLOCK") == 0) {
			Admob.Instance ().showBannerRelative (admob.AdSize.MediumRectangle, admob.AdPosition.TOP_LEFT, 0, "defaultBanner");
		}
	}

	public void Level_Selection(int Lev_Num)
	{
		// Game_Script.Start reads this value. Loading_Lev true makes Loading_Script load
		// Game_Scene.
		PlayerPrefs.SetInt ("Level_Number", Lev_Num);
		Loading_Script.Loading_Lev = true;
		Time.timeScale = 1f;
		SceneManager.LoadScene ("Loading_Scene");

		// LoadScene finishes in a later frame, so the ad calls below still run in this scene.
		if (PlayerPrefs.GetInt ("ADSUNLOCK") == 0) {

			if (Admob.Instance ().isInterstitialReady ()) {
				Admob.Instance ().showInterstitial ();
				Admob.Instance ().loadInterstitial ();
			} else {
				StartAppWrapper.showAd ();
				StartAppWrapper.loadAd ();
			}

		
			Admob.Instance ().showBannerRelative (admob.AdSize.IABBanner, admob.AdPosition.TOP_CENTER, 0, "defaultBanner");
		}
		
	}
	public void Back_Char()
	{
		char_panel.SetActive (true);
		lev_panel.SetActive (false);
		Charactors [index].SetActive (true);
		if (PlayerPrefs.GetInt ("ADSUNLOCK") == 0) {
			Admob.Instance ().showBannerRelative (admob.AdSize.Banner, admob.AdPosition.TOP_LEFT, 0, "defaultBanner");
		}
	}
	public void Yes()
	{
		Application.Quit ();
	}
	public void No()
	{
		main_panel.SetActive (true);
		quit_panel.SetActive (false);
	}

}
