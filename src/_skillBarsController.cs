/*
 * Keeps a fixed pool of copies of one prefab under this object and hands out the first copy that
 * is not active in the hierarchy. Start reads Player.instance, so the player must already exist.
 * The pool is filled once and never grows.
 */
using System.Collections.Generic;
using UnityEngine;

public class _skillBarsController : MonoBehaviour 
{
    public static _skillBarsController instance;

    #region Public Variables
    public GameObject _pooledObject;
    #endregion

    #region Local Variables
    List<GameObject> pooledObjects;
    Transform _playerTransform;
    #endregion

    public int pooledAmount = 10;
    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        _playerTransform = Player.instance.GetComponent<Transform>();

        pooledObjects = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject obj = Instantiate(_pooledObject,transform);
            obj.SetActive(false);
            pooledObjects.Add(obj);
        }
    }

    public GameObject GetPooledObject()
    {
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            if (!pooledObjects[i].activeInHierarchy)
            {
                return pooledObjects[i];
            }

        }
        // Returns null when every one of the pooledAmount copies is active.
        return null;
    }

}
