/*
 * Data of a world object (tree, rock, fish spot, animal): what it is, its health and its drop
 * table. The player reads it on contact and takes health with each gathering swing; at 0 the
 * object is put away, the player's work on it stops, and its fall object (a felled tree), if it
 * has one, comes out in its place.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectScript : MonoBehaviour {

	public int _categoryType;
	public string _categoryName;
	public string _objectName;
	public int _objectHealth;
	public int _reqLv;
	public int _baseExperience;
	public int _fishingType;
	public int _randomRotation;

	public List<Player._Object> _object = new List<Player._Object>();
	public GameObject _fallObject;

	public void DecreaseHealth(){

		_objectHealth = _objectHealth - 1;

		if (_objectHealth <= 0 && gameObject.activeSelf) {
			gameObject.SetActive (false);
			if (_fallObject != null) Instantiate (_fallObject, transform.position, transform.rotation);
			Player.instance._shutAction ();
			Player.instance.InteractiveBtn_1.gameObject.SetActive (false);
		}
	}

	public void PlayHit(){

		GetComponent<AudioSource> ().Play ();
	}

	public void _rotateObject(){

		transform.eulerAngles = new Vector3 (transform.eulerAngles.x, transform.eulerAngles.y + _randomRotation, transform.eulerAngles.z);
	}
}
