/*
 * "+N" experience pop-ups, pooled as in _lvlUpScript: one pool for the experience of a skill,
 * one for the invention share. Each pooled object hides itself again (_destroyMessage).
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _expPopUpController : MonoBehaviour {

	public static _expPopUpController instance;

	public GameObject _pooledObject;
	/// <summary>
	/// The pool size caps how many skill pop-ups show at once: with 5, a sixth call made while all
	/// five are still showing gets no pop-up.
	/// </summary>
	public int pooledAmount = 5;
	private List<GameObject> pooledObjects;

	public GameObject _pooledObjectInv;
	public int pooledAmountInv = 5;
	private List<GameObject> pooledObjectsInv;

	void Awake(){

		instance = this;

		pooledObjects = MakePool (_pooledObject, pooledAmount);
		pooledObjectsInv = MakePool (_pooledObjectInv, pooledAmountInv);
	}

	List<GameObject> MakePool(GameObject _prefab, int _amount)
	{
		List<GameObject> _pool = new List<GameObject>();

		for (int i = 0; i < _amount; i++)
		{
			// Each copy is a child of this object and starts hidden until a call takes it.
			GameObject obj = Instantiate(_prefab, transform);
			obj.SetActive(false);
			_pool.Add(obj);
		}

		return _pool;
	}

	GameObject GetPooledObject(List<GameObject> _pool)
	{
		// A copy is free again as soon as it is inactive in the hierarchy, which happens when its
		// own _destroyMessage hides it.
		for (int i = 0; i < _pool.Count; i++)
		{
			if (!_pool[i].activeInHierarchy)
			{
				return _pool[i];
			}
		}

		// Null means every copy is showing, and the callers then show nothing.
		return null;
	}

	public void _setPopUpExp(float _exp){

		GameObject obj = GetPooledObject (pooledObjects);

		if (obj != null)
		{
			// Activating the copy starts its animation again from the beginning.
			obj.SetActive(true);
			// The "0" format rounds to a whole number, so 12.4 shows "+12" and 12.6 shows "+13".
			obj.GetComponentInChildren<Text>().text = "+" + _exp.ToString("0");
		}
	}

	public void _setPopUpExpInv(int _exp){

		GameObject obj = GetPooledObject (pooledObjectsInv);

		if (obj != null)
		{
			obj.SetActive(true);
			obj.GetComponentInChildren<Text>().text = "+" + _exp.ToString();
		}
	}
}
