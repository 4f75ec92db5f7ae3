/*
 * Logs on start this object's world position passed through its own InverseTransformVector.
 */
using UnityEngine;

public class _testTransformToLocal : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		Vector3 _transform = transform.InverseTransformVector(gameObject.transform.position);

		Debug.Log(_transform);

	}
		
}
