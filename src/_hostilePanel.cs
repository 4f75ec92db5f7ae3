/*
 * Publishes a static instance and makes a new prefab copy under this panel on every request.
 * _linkAI calls _set on each Enemy-tagged object, then asks the player to check for enemies.
 */
using System.Collections.Generic;
using UnityEngine;

public class _hostilePanel : MonoBehaviour
{
    #region Data Declaration

    public static _hostilePanel instance;

    public GameObject _pooledObject;
    public int _pooledAmount;

    List<GameObject> _pooledObjects;

    #endregion

    #region Scripting

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
    }

    public GameObject GetPooledObject()
    {
        return Instantiate(_pooledObject, this.transform);
    }

    public void _linkAI()
    {
        GameObject[] _enemies = GameObject.FindGameObjectsWithTag("Enemy");

        for (int i = 0, n = _enemies.Length; i < n; i++)
        {
            // Each Enemy-tagged object must carry a _rex component, or this line throws.
            _enemies[i].GetComponent<_rex>()._set();
        }

        Player.instance._checkForEnemies();
    }

    #endregion
}
