/*
 * Passes its parent object's name to the _chopper location setup.
 */
using UnityEngine;

public class _mapMarker : MonoBehaviour {

	public void _setupLocation(){

		_chopper.instance._setupLocation (transform.parent.name);

	}


}
