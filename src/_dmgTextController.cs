/*
 * Shows floating combat text from four prebuilt pools of UI objects, one per kind of message: pool
 * one for ally hits and misses, pool two for ally crits, pool three for enemy hits and misses, and
 * pool four for enemy crits. Start fills each pool with inactive copies parented under this
 * object. Each show method claims the first inactive copy, moves it over the target's screen
 * position, sets its Text and activates it. An active copy is not handed out again until it
 * becomes inactive, and the show methods need Start to have built the lists first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _dmgTextController : MonoBehaviour {
    /// <summary>
    /// Overwritten by each instance's Awake, so with several in a scene the last one to wake is
    /// used.
    /// </summary>
    public static _dmgTextController instance;
    public GameObject _pooledObject;
    /// <summary>
    /// Number of copies Start builds for pool one, which caps how many of these texts can be active
    /// at once: with 20, a 21st overlapping request is dropped. Zero or less leaves the pool empty,
    /// and every request is ignored.
    /// </summary>
    public int pooledAmount = 20;
    private List<GameObject> pooledObjects;
    public GameObject _pooledObject_02;
    public int pooledAmount_02 = 20;
    private List<GameObject> pooledObjects_02;
    public GameObject _pooledObject_03;
    public int pooledAmount_03 = 20;
    private List<GameObject> pooledObjects_03;
    public GameObject _pooledObject_04;
    public int pooledAmount_04 = 20;
    private List<GameObject> pooledObjects_04;

    void Awake () {
        instance = this;
    }

	// Use this for initialization
	void Start () {
        // Each loop clones the prefab as a child of this object and deactivates it at once, so the
        // copy is invisible and counts as free for the getters below.
        pooledObjects = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject obj = Instantiate(_pooledObject, transform);
            obj.SetActive(false);
            pooledObjects.Add(obj);
        }

        pooledObjects_02 = new List<GameObject>();
        for (int i = 0; i < pooledAmount_02; i++)
        {
            GameObject obj = Instantiate(_pooledObject_02, transform);
            obj.SetActive(false);
            pooledObjects_02.Add(obj);
        }

        pooledObjects_03 = new List<GameObject>();
        for (int i = 0; i < pooledAmount_03; i++)
        {
            GameObject obj = Instantiate(_pooledObject_03, transform);
            obj.SetActive(false);
            pooledObjects_03.Add(obj);
        }

        pooledObjects_04 = new List<GameObject>();
        for (int i = 0; i < pooledAmount_04; i++)
        {
            GameObject obj = Instantiate(_pooledObject_04, transform);
            obj.SetActive(false);
            pooledObjects_04.Add(obj);
        }
    }
	
	/// <summary>
	/// Scans linearly for the first copy that is not active in the hierarchy and returns null when
	/// every copy is in use; the other three getters do the same for their own lists.
	/// </summary>
	public GameObject GetPooledObject()
    {
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            if(!pooledObjects[i].activeInHierarchy)
            {
                return pooledObjects[i];
            }
        }
        return null;
    }

    public GameObject GetPooledObject_02()
    {
        for (int i = 0; i < pooledObjects_02.Count; i++)
        {
            if (!pooledObjects_02[i].activeInHierarchy)
            {
                return pooledObjects_02[i];
            }
        }
        return null;
    }

    public GameObject GetPooledObject_03()
    {
        for (int i = 0; i < pooledObjects_03.Count; i++)
        {
            if (!pooledObjects_03[i].activeInHierarchy)
            {
                return pooledObjects_03[i];
            }
        }
        return null;
    }

    public GameObject GetPooledObject_04()
    {
        for (int i = 0; i < pooledObjects_04.Count; i++)
        {
            if (!pooledObjects_04[i].activeInHierarchy)
            {
                return pooledObjects_04[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Every show method follows the same steps: claim a free copy, return silently if the pool is
    /// exhausted, project the target's world position to screen pixels with the main camera, place
    /// the RectTransform there, set the text, and activate the copy last so it appears already
    /// positioned.
    /// </summary>
    public void _missToAlly(Transform _target)
    {
        GameObject _dmg = GetPooledObject();

        if (_dmg == null)
        {
            return;
        }

        Vector3 _uiLocation = Camera.main.WorldToScreenPoint(_target.position);

        RectTransform _dmg_rect = _dmg.GetComponent<RectTransform>();

        _dmg_rect.position = _uiLocation;

        // Misses to allies share pool one with ally damage numbers, so both compete for the same
        // copies.
        _dmg.GetComponent<Text>().text = "Miss";

        _dmg.SetActive(true);
    }

    public void _missToEnemy(Transform _enemyTransform)
    {
        GameObject _dmg = GetPooledObject_03();

        if (_dmg == null)
        {
            return;
        }

        Vector3 _uiLocation = Camera.main.WorldToScreenPoint(_enemyTransform.position);

        RectTransform _dmg_rect = _dmg.GetComponent<RectTransform>();

        _dmg_rect.position = _uiLocation;

        _dmg.GetComponent<Text>().text = "Miss";

        _dmg.SetActive(true);
    }

    public void _dmgToAlly(int _dmg, Transform _target)
    {
        GameObject _dmgText = GetPooledObject();

        if (_dmgText == null)
        {
            return;
        }

        Vector3 _uiLocation = Camera.main.WorldToScreenPoint(_target.position);

        RectTransform _dmg_rect = _dmgText.GetComponent<RectTransform>();

        _dmg_rect.position = _uiLocation;

        _dmgText.GetComponent<Text>().text = _dmg.ToString();

        _dmgText.SetActive(true);
    }

    /// <summary>
    /// The crit methods draw from their own pools (two for allies, four for enemies) but write the
    /// same plain number, so a crit differs from a normal hit only by its pool's prefab.
    /// </summary>
    public void _dmgToAllyCrit(int _dmg, Transform _target)
    {
        GameObject _dmgText = GetPooledObject_02();

        if (_dmgText == null)
        {
            return;
        }

        Vector3 _uiLocation = Camera.main.WorldToScreenPoint(_target.position);

        RectTransform _dmg_rect = _dmgText.GetComponent<RectTransform>();

        _dmg_rect.position = _uiLocation;

        _dmgText.GetComponent<Text>().text = _dmg.ToString();

        _dmgText.SetActive(true);
    }

    public void _dmgToEnemy(int _dmg, Transform _enemyTransform)
    {
        GameObject _dmgText = GetPooledObject_03();

        if (_dmgText == null)
        {
            return;
        }

        Vector3 _uiLocation = Camera.main.WorldToScreenPoint(_enemyTransform.position);

        RectTransform _dmg_rect = _dmgText.GetComponent<RectTransform>();

        _dmg_rect.position = _uiLocation;

        _dmgText.GetComponent<Text>().text = _dmg.ToString();

        _dmgText.SetActive(true);
    }

    public void _dmgToEnemyCrit(int _dmg, Transform _enemyTransform)
    {
        GameObject _dmgText = GetPooledObject_04();

        if (_dmgText == null)
        {
            return;
        }

        Vector3 _uiLocation = Camera.main.WorldToScreenPoint(_enemyTransform.position);

        RectTransform _dmg_rect = _dmgText.GetComponent<RectTransform>();

        _dmg_rect.position = _uiLocation;

        _dmgText.GetComponent<Text>().text = _dmg.ToString();

        _dmgText.SetActive(true);
    }
}
