/*
 * Keeps two pools of hit effects under this object and shows one effect per hit. The singleton is
 * set in Awake, but the pools are built in Start, so Hit and Hit_02 work only after Start. Each
 * hit plays a random hit sound from the _combatSounds on this object, then places a free effect.
 * The effects hide themselves, which returns them to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class _dmgParticlesController : MonoBehaviour {

    public static _dmgParticlesController instance;
    public GameObject _pooledObject;
    public int _pooledAmount;
    List<GameObject> _pooledObjects;

    public GameObject _pooledObject_02;
    public int _pooledAmount_02;
    List<GameObject> _pooledObjects_02;

    void Awake()
    {
        instance = this;
    }
  
    // Use this for initialization
    void Start ()
    {
        _pooledObjects = new List<GameObject>();
        for (int i = 0; i < _pooledAmount; i++)
        {
            GameObject obj = Instantiate(_pooledObject, transform);
            obj.SetActive(false);
            _pooledObjects.Add(obj);
        }

        _pooledObjects_02 = new List<GameObject>();
        for (int i = 0; i < _pooledAmount_02; i++)
        {
            GameObject obj = Instantiate(_pooledObject_02, transform);
            obj.SetActive(false);
            _pooledObjects_02.Add(obj);
        }
    }

    public GameObject GetPooledObject()
    {
        for (int i = 0; i < _pooledObjects.Count; i++)
        {
            if (!_pooledObjects[i].activeInHierarchy)
            {
                return _pooledObjects[i];
            }
        }
        return null;
    }

    public GameObject GetPooledObject_02()
    {
        for (int i = 0; i < _pooledObjects_02.Count; i++)
        {
            if (!_pooledObjects_02[i].activeInHierarchy)
            {
                return _pooledObjects_02[i];
            }
        }
        return null;
    }

    public void Hit(Vector3 pos)
    {
        gameObject.GetComponent<_combatSounds>()._playHit();
        GameObject obj = GetPooledObject();
        // When the pool is exhausted, the hit sound has already played but no effect appears.
        if (obj == null)
        {
            return;
        }
        // This is a local position, because the effect is a child of this object. x and z come
        // from pos, and y is fixed at -1.55 whatever pos.y is.
        obj.transform.localPosition = new Vector3(pos.x, -1.55f, pos.z);
        obj.SetActive(true);
    }

    public void Hit_02(Vector3 pos)
    {
        gameObject.GetComponent<_combatSounds>()._playHit();
        GameObject obj = GetPooledObject_02();
        if (obj == null)
        {
            return;
        }
        
        obj.transform.localPosition = new Vector3(pos.x, -1.55f, pos.z);
        obj.SetActive(true);
    }
}
