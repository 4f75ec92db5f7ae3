/*
 * On start, sets this object's rotation to exactly 90 degrees about X.
 */
using UnityEngine;

public class _fixRotationIcon : MonoBehaviour {

	void Start () 
	{
		transform.rotation = Quaternion.Euler(90f, 0f, 0f);
	}
}
