/*
 * Turns on effects_obj when any collider tagged Body enters this object's trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
public class Parking_Script : MonoBehaviour {

	public GameObject effects_obj;
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag ("Body")) {
			effects_obj.SetActive (true);
		}
	}
}
