/*
 * Shows level-up popups from two pre-built pools, at most two at once. _spot counts popups in
 * flight: the first uses the first pool and the second uses the second pool. Each shown popup
 * starts _oneAtATime, which frees its slot after 0.2 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _lvlUpScript : MonoBehaviour {

	public static _lvlUpScript instance;


	public GameObject _pooledObject;
	public int pooledAmount = 5;
	private List<GameObject> pooledObjects;

	public GameObject _pooledObject02;
	public int pooledAmount02 = 5;
	private List<GameObject> pooledObjects02;

	public int _spot;




	/// <summary>
	/// Both pools are built here, inactive and parented to this object, before any popup request
	/// can arrive.
	/// </summary>
	void Awake(){

		instance = this;

		pooledObjects = new List<GameObject>();

		for (int i = 0; i < pooledAmount; i++)
		{
			GameObject obj = Instantiate(_pooledObject, transform);
			obj.SetActive(false);
			pooledObjects.Add(obj);
		}


		pooledObjects02 = new List<GameObject>();

		for (int i = 0; i < pooledAmount02; i++)
		{

			GameObject obj = Instantiate(_pooledObject02, transform);
			obj.SetActive(false);
			pooledObjects02.Add(obj);
		}



	}


	/// <summary>
	/// Returns the first inactive pooled object, or null when all are in use.
	/// </summary>
	public GameObject GetPooledObject()
	{
		for (int i = 0; i < pooledObjects.Count; i++)
		{
			if (!pooledObjects[i].activeInHierarchy)
			{
				return pooledObjects[i];
			}
		}

		return null;
	}


	public GameObject GetPooledObject02()
	{
		for (int i = 0; i < pooledObjects02.Count; i++)
		{
			if (!pooledObjects02[i].activeInHierarchy)
			{
				return pooledObjects02[i];
			}
		}

		return null;
	}

	public void _setPopUpLevel(string _text){

		_spot = _spot + 1;

		if (_spot == 1) {

			GameObject level = GetPooledObject ();

			if (level != null)
			{
				level.GetComponentInChildren<Text>().text = _text;
				level.SetActive(true);

			}
			StartCoroutine ("_oneAtATime");
		}

		if (_spot == 2) {

			GameObject level = GetPooledObject02 ();

			if (level != null)
			{
				level.GetComponentInChildren<Text>().text = _text;
				level.SetActive(true);

			}
			StartCoroutine ("_oneAtATime");
		}

		// A third overlapping call is undone here, so its text is dropped.
		if (_spot > 2) {
			_spot = _spot - 1;
		}
	
	}

	public IEnumerator _oneAtATime(){


		yield return new WaitForSeconds (0.2f);

		_spot = _spot - 1;



	}

}
