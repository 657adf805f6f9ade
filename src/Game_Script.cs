/*
 * Runs one gameplay scene. Awake activates the character saved under "Charactor". Start finds the
 * object tagged Player, applies the saved sound and steering settings, and activates the level
 * saved under "Level_Number" with the player at its start transform. Update counts down a
 * 100-second timer; at zero it shows the time-up panel and starts TimeUp, which shows the failed
 * panel and ads. Button handlers pause, switch cameras and modes, and leave through Loading_Scene
 * or Menu_Scene, setting the static flags Loading_Script.Loading_Lev and Menu_Script.LevNext that
 * those scenes read. A time scale of 0.001 serves as "paused", and each exit handler restores 1
 * and unpauses audio.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using Heyzap;
using DG.Tweening;
using StartApp;


using admob;
public class Game_Script : MonoBehaviour {

	/// <summary>
	/// Setting and Cancel_Setting act on the lower-case settingPanel, not on SettingPanel.
	/// </summary>
	public GameObject SettingPanel, LevelFailedPanel, LevelCompletePanel, PausePanel, MessagePanel, LoadingPanel, settingPanel, timeup_panel;
	/// <summary>
	/// Camera_change cycles these four by checking which one is active: 1 to 2, 2 to 3, 3 to 4, 4
	/// to 1.
	/// </summary>
	public GameObject Camera1, Camera2, Camera3, Camera4;
	
	public Text Timer;
	/// <summary>
	/// Seconds remaining. Start sets it to 100 and Update lowers it by scaled time.
	/// </summary>
	float TimeLeft;
	/// <summary>
	/// Static, so it keeps its value across scene loads until Start sets it back to false. While
	/// true, Update stops counting.
	/// </summary>
	public static bool TimeStop;
	int ModeIndex = 0;


	public Image ChangeModeImage;
	public Sprite Tilt, Steering, LeftRight;
	public Button ChangeMode;
	public Sprite bTilt, bSteering, bLeftRight;

	public Button SoundBt;
	public Sprite SOn, SOff;

	bool InterstitialShown;
	Transform Player;

	/// <summary>
	/// Charactors is indexed by the saved "Charactor" value (0 to 4). Levels and StartPosition are
	/// paired by the same index (0 to 19).
	/// </summary>
	public GameObject[] Charactors;
	public GameObject[] Levels;
	public Transform[] StartPosition;

	void Awake () 
	{
		// Awake runs before Start, so a character carrying the Player tag is already active when
		// Start looks it up. For example, a saved 2 activates only Charactors[2]; values outside 0
		// to 4 activate none.
		if (PlayerPrefs.GetInt ("Charactor") == 0) {
			Charactors [0].SetActive (true);
		} else if (PlayerPrefs.GetInt ("Charactor") == 1) {
			Charactors [1].SetActive (true);
		} else if (PlayerPrefs.GetInt ("Charactor") == 2) {
			Charactors [2].SetActive (true);
		} else if (PlayerPrefs.GetInt ("Charactor") == 3) {
			Charactors [3].SetActive (true);
		} else if (PlayerPrefs.GetInt ("Charactor") == 4) {
			Charactors [4].SetActive (true);
		}
	}

	void Start () 
	{
		Player=GameObject.FindGameObjectWithTag ("Player").transform;
		// AudioListener.pause is global and may still be true from Pause or TimeUp in a previous
		// load of this scene.
		AudioListener.pause = false;
		TimeLeft = 100;
		TimeStop = false;
		// The sound state comes from the static Menu_Script.SoundOff, which is shared with the
		// menu scene.
		if (Menu_Script.SoundOff == false) {
			AudioListener.volume = 1f;
			SoundBt.image.sprite = SOn;
		} else if (Menu_Script.SoundOff == true) {
			AudioListener.volume = 0f;
			SoundBt.image.sprite = SOff;
		}


		// Control_Mode saves this string. The empty default matches no branch, which leaves
		// RCC_Settings and both images as they were.
		string mode = PlayerPrefs.GetString("Mode", string.Empty);
		if (mode == "Steering") {
			RCC_Settings.instance.useSteeringWheelForSteering = true;
			RCC_Settings.instance.useAccelerometerForSteering = false;
			ChangeModeImage.sprite = Steering;
			ChangeMode.image.sprite = bSteering;
		} else if (mode == "Tilt") {
			RCC_Settings.instance.useSteeringWheelForSteering = false;
			RCC_Settings.instance.useAccelerometerForSteering = true;
			ChangeModeImage.sprite = Tilt;
			ChangeMode.image.sprite = bTilt;
		} else if (mode == "LeftRight") {
			RCC_Settings.instance.useSteeringWheelForSteering = false;
			RCC_Settings.instance.useAccelerometerForSteering = false;
			ChangeModeImage.sprite = LeftRight;
			ChangeMode.image.sprite = bLeftRight;
		}

		// Menu_Script.Level_Selection sets Level_Number. For example, 3 activates Levels[3] and
		// moves the player to StartPosition[3]. A value outside 0 to 19 activates no level and
		// leaves the player where it was placed.
		if (PlayerPrefs.GetInt ("Level_Number") == 0) {
			Levels [0].SetActive (true);
			Player.transform.position = StartPosition [0].transform.position;
			Player.transform.rotation = StartPosition [0].transform.rotation;
		} else if (PlayerPrefs.GetInt ("Level_Number") == 1) {
			Levels [1].SetActive (true);
			Player.transform.position = StartPosition [1].transform.position;
			Player.transform.rotation = StartPosition [1].transform.rotation;
		} else if (PlayerPrefs.GetInt ("Level_Number") == 2) {
			Levels [2].SetActive (true);
			Player.transform.position = StartPosition [2].transform.position;
			Player.transform.rotation = StartPosition [2].transform.rotation;
		} else if (PlayerPrefs.GetInt ("Level_Number") == 3) {
			Levels [3].SetActive (true);
			Player.transform.position = StartPosition [3].transform.position;
			Player.transform.rotation = StartPosition [3].transform.rotation;
		} else if (PlayerPrefs.GetInt ("Level_Number") == 4) {
			Levels [4].SetActive (true);
			Player.transform.position = StartPosition [4].transform.position;
			Player.transform.rotation = StartPosition [4].transform.rotation;
		}else if (PlayerPrefs.GetInt ("Level_Number") == 5) {
			Levels [5].SetActive (true);
			Player.transform.position = StartPosition [5].transform.position;
			Player.transform.rotation = StartPosition [5].transform.rotation;
		} else if (PlayerPrefs.GetInt ("Level_Number") == 6) {
			Levels [6].SetActive (true);
			Player.transform.position = StartPosition [6].transform.position;
			Player.transform.rotation = StartPosition [6].transform.rotation;
		}else if (PlayerPrefs.GetInt ("Level_Number") == 7) {
			Levels [7].SetActive (true);
			Player.transform.position = StartPosition [7].transform.position;
			Player.transform.rotation = StartPosition [7].transform.rotation;
		} else if (PlayerPrefs.GetInt ("Level_Number") == 8) {
			Levels [8].SetActive (true);
			Player.transform.position = StartPosition [8].transform.position;
			Player.transform.rotation = StartPosition [8].transform.rotation;
		} else if (PlayerPrefs.GetInt ("Level_Number") == 9) {
			Levels [9].SetActive (true);
			Player.transform.position = StartPosition [9].transform.position;
			Player.transform.rotation = StartPosition [9].transform.rotation;
		} else if (PlayerPrefs.GetInt ("Level_Number") == 10) {
			Levels [10].SetActive (true);
			Player.transform.position = StartPosition [10].transform.position;
			Player.transform.rotation = StartPosition [10].transform.rotation;
		} else if (PlayerPrefs.GetInt ("Level_Number") == 11) {
			Levels [11].SetActive (true);
			Player.transform.position = StartPosition [11].transform.position;
			Player.transform.rotation = StartPosition [11].transform.rotation;
		}else if (PlayerPrefs.GetInt ("Level_Number") == 12) {
			Levels [12].SetActive (true);
			Player.transform.position = StartPosition [12].transform.position;
			Player.transform.rotation = StartPosition [12].transform.rotation;
		} else if (PlayerPrefs.GetInt ("Level_Number") == 13) {
			Levels [13].SetActive (true);
			Player.transform.position = StartPosition [13].transform.position;
			Player.transform.rotation = StartPosition [13].transform.rotation;
		} else if (PlayerPrefs.GetInt ("Level_Number") == 14) {
			Levels [14].SetActive (true);
			Player.transform.position = StartPosition [14].transform.position;
			Player.transform.rotation = StartPosition [14].transform.rotation;
		}else if (PlayerPrefs.GetInt ("Level_Number") == 15) {
			Levels [15].SetActive (true);
			Player.transform.position = StartPosition [15].transform.position;
			Player.transform.rotation = StartPosition [15].transform.rotation;
		}

		else if (PlayerPrefs.GetInt ("Level_Number") == 16) {
			Levels [16].SetActive (true);
			Player.transform.position = StartPosition [16].transform.position;
			Player.transform.rotation = StartPosition [16].transform.rotation;
		}else if (PlayerPrefs.GetInt ("Level_Number") == 17) {
			Levels [17].SetActive (true);
			Player.transform.position = StartPosition [17].transform.position;
			Player.transform.rotation = StartPosition [17].transform.rotation;
		}else if (PlayerPrefs.GetInt ("Level_Number") == 18) {
			Levels [18].SetActive (true);
			Player.transform.position = StartPosition [18].transform.position;
			Player.transform.rotation = StartPosition [18].transform.rotation;
		} else if (PlayerPrefs.GetInt ("Level_Number") == 19) {
			Levels [19].SetActive (true);
			Player.transform.position = StartPosition [19].transform.position;
			Player.transform.rotation = StartPosition [19].transform.rotation;
		}

		// GetInt returns 0 for a missing key, so ads show until ADSUNLOCK is set to a non-zero
		// value. Here the default banner is swapped for the native banner.
		if (PlayerPrefs.GetInt ("ADSUNLOCK") == 0) {
			// Native1

			Admob.Instance().removeBanner("defaultBanner");
			Admob.Instance().showNativeBannerRelative(new AdSize(320, 50), AdPosition.TOP_LEFT, 0, "YOUR_ADMOB_NATIVE_AD_UNIT_ID", "Native1");
		}

	}

	void Update () 
	{
		if (!TimeStop) {
			// Time.deltaTime is scaled, so the countdown almost stops while timeScale is 0.001
			// (during Pause or Setting).
			TimeLeft -= Time.deltaTime;
			// The "0" format rounds to whole seconds, so 12.6 shows as "13 Sec".
			Timer.text = string.Empty + TimeLeft.ToString ("0") + " Sec";
			if (TimeLeft <= 0) {

				Admob.Instance().removeNativeBanner("Native1");

			
				timeup_panel.SetActive (true);
				// A time scale of 0.001 is used instead of 0 so that the scaled WaitForSeconds in
				// TimeUp can still finish.
				Time.timeScale = 0.001f;

				StartCoroutine ("TimeUp");
				// Setting TimeStop makes this branch run only once. Without it, each frame would
				// start another TimeUp coroutine.
				TimeStop = true;
				print ("Calling");
			}
		}
	
	}
	IEnumerator TimeUp()
	{
		// This wait is scaled. At a time scale of 0.001, 0.0025 game seconds is about 2.5 real
		// seconds of the time-up panel before the failed panel appears.
		yield return new WaitForSeconds (0.0025f);
		LevelFailedPanel.SetActive (true);
		AudioListener.pause = true;
		// InterstitialShown blocks a second interstitial from this scene instance; the scene
		// reload resets it to false.
		if (InterstitialShown == false && PlayerPrefs.GetInt ("ADSUNLOCK") == 0) {

			// The fallback order is a Heyzap interstitial if available, then an AdMob interstitial
			// if ready, otherwise StartApp.
			if (HZInterstitialAd.IsAvailable ()) {
				HZInterstitialAd.Fetch ();
				HZInterstitialAd.Show ();
			} else if (Admob.Instance ().isInterstitialReady ()) {
				Admob.Instance ().loadInterstitial ();
				Admob.Instance ().showInterstitial ();
			} else {
				StartAppWrapper.loadAd ();
				StartAppWrapper.showAd ();
			}

			InterstitialShown = true;
		}
		// This banner is shown on every time-up, whatever the value of InterstitialShown.
		if (PlayerPrefs.GetInt ("ADSUNLOCK") == 0) {
			Admob.Instance ().showBannerRelative (AdSize.MediumRectangle, AdPosition.TOP_LEFT, 0, "defaultBanner");
		}
	
	}
	/// <summary>
	/// Each press moves on to the next mode in the order Tilt, LeftRight, Steering. ModeIndex
	/// starts at 0 whatever mode was saved, so the first press always selects Tilt.
	/// </summary>
	public void Control_Mode()
	{
		ModeIndex++;
		if (ModeIndex == 1) {
			RCC_Settings.instance.useSteeringWheelForSteering = false;
			RCC_Settings.instance.useAccelerometerForSteering = true;
			// The mode is saved so that the next Start restores the same steering setup.
			PlayerPrefs.SetString ("Mode", "Tilt");
			ChangeModeImage.sprite = Tilt;
			ChangeMode.image.sprite = bTilt;
		} else if (ModeIndex == 2) {
			RCC_Settings.instance.useSteeringWheelForSteering = false;
			RCC_Settings.instance.useAccelerometerForSteering = false;
			PlayerPrefs.SetString ("Mode", "LeftRight");
			ChangeModeImage.sprite = LeftRight;
			ChangeMode.image.sprite = bLeftRight;
		} else if (ModeIndex == 3) {
			RCC_Settings.instance.useSteeringWheelForSteering = true;
			RCC_Settings.instance.useAccelerometerForSteering = false;
			PlayerPrefs.SetString ("Mode", "Steering");
			ChangeModeImage.sprite = Steering;
			ChangeMode.image.sprite = bSteering;
			// Resetting to 0 means the next press increments to 1 and selects Tilt again.
			ModeIndex = 0;
		}

	}
	public void Setting()
	{
		// Unlike Pause, this slows time but leaves audio playing.
		Time.timeScale = 0.001f;
		settingPanel.SetActive (true);
	}
	public void Cancel_Setting()
	{
		Time.timeScale = 1f;
		settingPanel.SetActive (false);
	}
	public void Home()
	{
		
		// With Loading_Lev false, Loading_Script waits 6 seconds and loads Menu_Scene. With
		// LevNext false, the menu opens on its main panel.
		Loading_Script.Loading_Lev = false;
		Menu_Script.LevNext = false;
		Time.timeScale = 1f;
		AudioListener.pause = false;
		SceneManager.LoadScene ("Loading_Scene");
	}
	public void Sound()
	{
		// This flips the shared static that Menu_Script reads on its own Start, so the choice
		// carries over between scenes.
		Menu_Script.SoundOff = !Menu_Script.SoundOff;
		if (Menu_Script.SoundOff == true) {
			AudioListener.volume = 0f;
			SoundBt.image.sprite = SOff;
			print ("Sound Off ");
		}
		if (Menu_Script.SoundOff == false) {
			AudioListener.volume = 1f;
			SoundBt.image.sprite = SOn;
			print ("Sound On ");
		}
	}
	public void Pause()
	{

		Time.timeScale = 0.001f;
		AudioListener.pause = true;
		PausePanel.SetActive (true);

		// The native banner is swapped for a medium rectangle while paused. Resume swaps them
		// back.
		if (PlayerPrefs.GetInt ("ADSUNLOCK") == 0) {
			// Native1

			Admob.Instance().removeNativeBanner("Native1");
			Admob.Instance ().showBannerRelative (admob.AdSize.MediumRectangle, admob.AdPosition.TOP_LEFT, 0, "defaultBanner");
		}

		if (PlayerPrefs.GetInt ("ADSUNLOCK") == 0) {
		// Each Pause press tries an ad in this order: Unity Ads, Heyzap, AdMob, then StartApp. No
		// InterstitialShown check applies here.
		if (Advertisement.IsReady()) {
			Advertisement.Show ();
		} else if (HZInterstitialAd.IsAvailable ()) {
			HZInterstitialAd.Fetch ();
			HZInterstitialAd.Show ();
		} else if (Admob.Instance ().isInterstitialReady ()) {
			Admob.Instance ().loadInterstitial ();
			Admob.Instance ().showInterstitial ();
		} else {
			StartAppWrapper.loadAd ();
			StartAppWrapper.showAd ();
		}
	
		}

			
	}
	public void Resume()
	{
		// This restores normal time and audio that Pause set.
		Time.timeScale = 1;
		AudioListener.pause = false;
		PausePanel.SetActive (false);

		if (PlayerPrefs.GetInt ("ADSUNLOCK") == 0) {
			Admob.Instance().removeBanner("defaultBanner");
			Admob.Instance().showNativeBannerRelative(new AdSize(320, 50), AdPosition.TOP_LEFT, 0, "YOUR_ADMOB_NATIVE_AD_UNIT_ID", "Native1");
		}


	}
	public void Camera_change()
	{
		// If none of the four cameras is active, no branch matches and nothing changes.
		if (Camera1.activeInHierarchy) {
			Camera1.SetActive (false);
			Camera2.SetActive (true);
			Camera3.SetActive (false);
			Camera4.SetActive (false);
		} else if (Camera2.activeInHierarchy) {
			Camera1.SetActive (false);
			Camera2.SetActive (false);
			Camera3.SetActive (true);
			Camera4.SetActive (false);
		} else if (Camera3.activeInHierarchy) {
			Camera1.SetActive (false);
			Camera2.SetActive (false);
			Camera3.SetActive (false);
			Camera4.SetActive (true);
		} else if (Camera4.activeInHierarchy) {
			Camera1.SetActive (true);
			Camera2.SetActive (false);
			Camera3.SetActive (false);
			Camera4.SetActive (false);
		}
	}
	public void Retry()
	{
		// Retry and Restart do the same thing. Loading_Lev true makes the loading scene load
		// Game_Scene after 3 seconds with the unchanged Level_Number, so the same level replays.
		Time.timeScale = 1;
		AudioListener.pause = false;
		Loading_Script.Loading_Lev = true;
		SceneManager.LoadScene ("Loading_Scene");

	}
	public void Restart()
	{
		Time.timeScale = 1;
		AudioListener.pause = false;
		Loading_Script.Loading_Lev = true;
		SceneManager.LoadScene ("Loading_Scene");
	}
	public void NextLev()
	{
		AudioListener.pause = false;
		// LevNext true makes Menu_Script open straight on the level panel. Level_Number is not
		// changed here.
		Menu_Script.LevNext = true;
		Time.timeScale = 1;
		SceneManager.LoadScene ("Menu_Scene");
	}


}
