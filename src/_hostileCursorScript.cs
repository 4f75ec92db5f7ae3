/*
 * Keeps two fixed-size pools of prefab copies, one parented under each panel, all created inactive
 * in Start. A caller asks either side for a free copy and gets the first inactive one, or null
 * when all are in use. _reset hides every copy on both sides. _waitSetFalse hides this object
 * after a tenth of a second, but only when run as a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class _hostileCursorScript : MonoBehaviour
{
    #region Data Declaration

    public GameObject _pooledObjectLEFT;
    public int _pooledAmount;
    public GameObject _pooledObjectRIGHT;

    List<GameObject> _pooledObjectsLEFT;
    List<GameObject> _pooledObjectsRIGHT;

    public GameObject _leftPanel;
    public GameObject _rightPanel;

    #endregion

    #region Scripting

    void Start()
    {
        // Both lists stay null until Start runs, so calling the getters or _reset earlier throws.
        _pooledObjectsLEFT = new List<GameObject>();
        for (int i = 0; i < _pooledAmount; i++)
        {
            GameObject obj = Instantiate(_pooledObjectLEFT, _leftPanel.transform);
            obj.SetActive(false);
            _pooledObjectsLEFT.Add(obj);
        }

        _pooledObjectsRIGHT = new List<GameObject>();
        for (int i = 0; i < _pooledAmount; i++)
        {
            GameObject obj = Instantiate(_pooledObjectRIGHT, _rightPanel.transform);
            obj.SetActive(false);
            _pooledObjectsRIGHT.Add(obj);
        }
    }

    public GameObject GetPooledObjectLEFT()
    {
        for (int i = 0; i < _pooledObjectsLEFT.Count; i++)
        {
            // activeInHierarchy is also false while the parent panel is hidden, so then every copy
            // on that side counts as free.
            if (!_pooledObjectsLEFT[i].activeInHierarchy)
            {
                return _pooledObjectsLEFT[i];
            }
        }

        // The pool never grows, so once all copies are active the caller gets null and must check
        // for it.
        return null;
    }

    public GameObject GetPooledObjectRIGHT()
    {
        for (int i = 0; i < _pooledObjectsRIGHT.Count; i++)
        {
            if (!_pooledObjectsRIGHT[i].activeInHierarchy)
            {
                return _pooledObjectsRIGHT[i];
            }
        }

        return null;
    }

    public void _reset()
    {
        for(int i = 0; i < _pooledObjectsRIGHT.Count; i++)
        {
            _pooledObjectsRIGHT[i].SetActive(false);
        }
        for (int i = 0; i < _pooledObjectsLEFT.Count; i++)
        {
            _pooledObjectsLEFT[i].SetActive(false);
        }
    }

    /// <summary>
    /// Must be run through StartCoroutine; calling it directly only builds the iterator and hides
    /// nothing.
    /// </summary>
    public IEnumerator _waitSetFalse()
    {
        yield return new WaitForSeconds(.1f);
        this.gameObject.SetActive(false);
    }

    #endregion
}
