/*
 * Plays the closing animation, then deactivates the target object half a second later.
 */
using UnityEngine;
using System.Collections;

public class FarmingWindowAnimation : MonoBehaviour {
	public Animation Animation;
	public GameObject GameObject;

	public void StartCo()
	{
		StartCoroutine ("IE");
	}


	IEnumerator IE () 
	{
		Animation.Play ("FarClose");
		yield return new WaitForSeconds (0.5f);
		GameObject.SetActive (false);
	}
}
