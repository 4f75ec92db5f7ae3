/*
 * On trigger entry, nudges the main camera's field of view toward 100 when tagged.
 */
using UnityEngine;

public class Example : MonoBehaviour {
	
	void OnTriggerEnter(Collider other) {
		if (gameObject.tag == "Trigger Out") {
			Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 100.0f, 0.1f);
		}
	}
}
