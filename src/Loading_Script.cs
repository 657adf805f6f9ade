/*
 * Shows a progress bar for a fixed wait and then loads a scene. If the static Loading_Lev is true
 * it waits 3 seconds and loads Game_Scene; otherwise it waits 6 seconds and loads Menu_Scene.
 * Update adds deltaTime divided by that same wait, so the bar reaches 1 when the load fires.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Loading_Script : MonoBehaviour {

	public Slider Loading_bar;
	public static  bool Loading_Lev;
	void Start () {
		Loading_bar.value = 0;
		if (Loading_Lev == false) {
			
			StartCoroutine ("Menu_Load");
		} else 
		{
			StartCoroutine ("Level_Load");
		}
	}
	
	void Update () 
	{
		if (Loading_Lev == false) {
			Loading_bar.value += Time.deltaTime / 6;
		} else {
			Loading_bar.value += Time.deltaTime / 3;
		}
	}
	IEnumerator Menu_Load()

	{
		yield return new WaitForSeconds (6f);
		SceneManager.LoadScene ("Menu_Scene");
	}
	IEnumerator Level_Load()
	{
		yield return new WaitForSeconds (3f);
		SceneManager.LoadScene ("Game_Scene");
	}
}
