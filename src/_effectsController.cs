/*
 * Keeps a fixed pool of condition-effect objects under an effects panel, built inactive in Start,
 * and GetPooledObject hands out the first inactive one or null. _killEffect calls _cancelEffect on
 * every active entry whose ConditionScript _effectID equals the given string, so several active
 * entries with one ID are all cancelled.
 */
using System.Collections.Generic;
using UnityEngine;

public class _effectsController : MonoBehaviour {
    public GameObject _effectsPanel;
    public GameObject _pooledObject;
    public int _pooledAmount;
    private List<GameObject> _pooledObjects;

    private void Awake()
    {
        
    }

    private void Start()
    {
        _pooledObjects = new List<GameObject>();

        for (int i = 0; i < _pooledAmount; i++)
        {
            GameObject obj = Instantiate(_pooledObject, _effectsPanel.transform);
            obj.SetActive(false);
            _pooledObjects.Add(obj);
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

    public void _killEffect(string _string)
    {
        for (int i = 0; i < _pooledObjects.Count; i++)
        {
            // Every pooled copy must carry a ConditionScript, or this lookup throws when it
            // reaches an active entry.
            if (_pooledObjects[i].activeInHierarchy && _pooledObjects[i].GetComponent<ConditionScript>()._effectID == _string)
            {
                _pooledObjects[i].GetComponent<ConditionScript>()._cancelEffect();
            }
        }
    }
}
