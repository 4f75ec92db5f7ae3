/*
 * Pools the quick-use food buttons and runs their shared cooldown. Awake builds a fixed pool of
 * hidden button copies under this object. _newAction fills and shows a free copy, greyed while
 * the cooldown runs, and _clearActions hides them all. After a button is used, _resetActions
 * greys and disables every visible button, and a chain of one-second coroutines counts
 * _currentCD down and re-enables the buttons at zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class _actionsScript : MonoBehaviour {

    public static _actionsScript instance;
    public GameObject _pooledObject;
    List<GameObject> pooledObjects;
    /// <summary>
    /// Fixed pool size; once every copy is visible, further _newAction calls are dropped.
    /// </summary>
    public int pooledAmount = 14;
    public int _cdTime;
    public int _currentCD;
    
    void Awake()
    {
        instance = this;
        pooledObjects = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject obj = Instantiate(_pooledObject, transform);
            obj.SetActive(false);
            pooledObjects.Add(obj);
        }
    }

    void Start()
    {
    }

    /// <summary>
    /// Returns the first hidden copy, or null when the pool is exhausted.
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

    public void _newAction(string _itemName, Sprite _action, int _stackSize)
    {
        GameObject obj = GetPooledObject();
        if (obj == null) { return; }
        // Index 1 is the second Image found searching from the button's root downward; that Image
        // receives the item sprite.
        Image[] _slotImage = obj.GetComponentsInChildren<Image>();
        _slotImage[1].sprite = _action;
        obj.GetComponentInChildren<Text>().text = _stackSize.ToString();
        obj.GetComponent<_actionButton>()._itemSize = _stackSize;
        obj.GetComponent<_actionButton>()._itemName = _itemName;
        obj.GetComponent<_actionButton>()._cd.text = _currentCD > 0 ? _currentCD.ToString() : string.Empty;
        obj.GetComponent<_actionButton>()._food.color = _currentCD > 0 ? Color.gray : Color.white;
        obj.GetComponent<Button>().enabled = _currentCD <= 0;
        obj.SetActive(true);
    }

    public void _clearActions()
    {
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            if (pooledObjects[i].activeInHierarchy)
            {
                pooledObjects[i].SetActive(false);
            }
        }
    }

    public void _resetActions()
    {
        // Example: _cdTime 3 shows 3 now, 2 after one second, 1 after two seconds, and re-enables
        // the buttons after three.
        _currentCD = _cdTime;
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            if (pooledObjects[i].activeSelf)
            {
                pooledObjects[i].GetComponent<_actionButton>()._cd.text = _cdTime.ToString();
                pooledObjects[i].GetComponent<_actionButton>()._food.color = Color.gray;
                pooledObjects[i].GetComponent<Button>().enabled = false; 
            }
        }
        StartCoroutine("_countDown");
    }

    /// <summary>
    /// Each run waits one second, decrements once and hands over to _decreaseTime, which restarts
    /// this coroutine until _currentCD reaches zero.
    /// </summary>
    public IEnumerator _countDown()
    {
        yield return new WaitForSeconds(1f);
        _currentCD--;
        _decreaseTime();
    }

    void _decreaseTime()
    {
        // Only buttons visible at each tick are updated; hidden ones keep whatever state they had.
        if(_currentCD == 0)
        {
            for (int i = 0; i < pooledObjects.Count; i++)
            {
                if (pooledObjects[i].activeSelf)
                {
                    pooledObjects[i].GetComponent<_actionButton>()._cd.text = string.Empty;
                    pooledObjects[i].GetComponent<_actionButton>()._food.color = Color.white;
                    pooledObjects[i].GetComponent<Button>().enabled = true;
                }
            }
        }
        else
        {
            for (int i = 0; i < pooledObjects.Count; i++)
            {
                if (pooledObjects[i].activeSelf)
                {
                    pooledObjects[i].GetComponent<_actionButton>()._cd.text = _currentCD.ToString();
                    pooledObjects[i].GetComponent<_actionButton>()._food.color = Color.gray;
                    pooledObjects[i].GetComponent<Button>().enabled = false;
                }
            }
            StartCoroutine("_countDown");
        }
    }
}
