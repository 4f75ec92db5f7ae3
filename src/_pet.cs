/*
 * Empty component whose Start and Update do nothing.
 */
using UnityEngine;

public class _pet : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
