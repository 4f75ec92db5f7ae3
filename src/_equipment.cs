/*
 * Shows and hides weapon and armour models on the player from item name strings, matching list
 * rows by substring, and tints two shared materials for a weapon's head and handle. Equipping a
 * weapon hides the shown one, passes the new row's state and combo type to Player, restarts the
 * idle animation and reveals the new model after a short delay. _gatheringAction records the shown
 * weapon in _usedTool, _setupGather shows a tool and records it in _gatherTool, and _returnWeapon
 * undoes both. The object must also carry a Player component, and Player.instance must be set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class _equipment : MonoBehaviour {
    public static _equipment instance;
    /// <summary>
    /// Name-to-colour table in which order matters, because the first row whose name occurs in the
    /// item string wins.
    /// </summary>
    public List<_materialColours> _materialcolours = new List<_materialColours>();
    /// <summary>
    /// Shared material assets: changing their colour recolours every renderer that uses them, not
    /// just the equipped model.
    /// </summary>
    public Material _rock;
    public Material _handle;
    public List<_weaponsList> _weaponslist = new List<_weaponsList>();
    /// <summary>
    /// The weapon hidden by _gatheringAction and restored by _returnWeapon; null means there is
    /// nothing to restore.
    /// </summary>
    public GameObject _usedTool;
    /// <summary>
    /// The tool model shown by _setupGather; _returnWeapon hides it and resets the weapon state to
    /// 0, 0.
    /// </summary>
    public GameObject _gatherTool;
    public List<_armourList> _armourlist = new List<_armourList>();

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// With no matching row, the material keeps its current colour.
    /// </summary>
    void _setupRock(string _rockName)
    {
        for (int i = 0; i < _materialcolours.Count; i++)
        {
            if (_rockName.Contains(_materialcolours[i]._matName))
            {
                _rock.color = _materialcolours[i]._matColor;
                break;
            }
        }
    }

    void _setupHandle(string _woodName)
    {
        for (int i = 0; i < _materialcolours.Count; i++)
        {
            if (_woodName.Contains(_materialcolours[i]._matName))
            {
                _handle.color = _materialcolours[i]._matColor;
                break;
            }
        }
    }

    /// <summary>
    /// Hides only the first active weapon and records it; if no weapon is active, _usedTool keeps
    /// its previous value.
    /// </summary>
    public void _gatheringAction()
    {
        for (int i = 0; i < _weaponslist.Count; i++)
        {
            if (_weaponslist[i]._wepGO.activeInHierarchy)
            {
                _usedTool = _weaponslist[i]._wepGO;
                _weaponslist[i]._wepGO.SetActive(false);
                break;
            }
        }
    }

    /// <summary>
    /// Runs two independent steps: first it drops any gathering tool, then, if a weapon was
    /// recorded, it swaps that weapon back in.
    /// </summary>
    public void _returnWeapon()
    {
        if (_gatherTool != null)
        {
            _gatherTool.SetActive(false);
            _gatherTool = null;
            Player.instance._setWeaponState(0, 0);
            gameObject.GetComponent<Player>().animator.Play("_baseIdle", 0, 1);
        }
        if (_usedTool == null)
        {
            return;
        }
        // Hides whatever weapon is showing, then finds the row for the recorded object by
        // reference so its state can be restored and its reveal scheduled.
        for (int i = 0; i < _weaponslist.Count; i++)
        {
            if (_weaponslist[i]._wepGO.activeInHierarchy)
            {
                _weaponslist[i]._wepGO.SetActive(false);
                break;
            }
        }
        if (_usedTool != null)
        {
            for (int i = 0; i < _weaponslist.Count; i++)
            {
                if (_weaponslist[i]._wepGO == _usedTool)
                {
                    Player.instance._setWeaponState(_weaponslist[i]._wepState, _weaponslist[i]._cmbType);
                    gameObject.GetComponent<Player>().animator.Play("_baseIdle", 0, 1);
                    StopCoroutine("_showWeapon");
                    StartCoroutine("_showWeapon", _weaponslist[i]._wepGO);
                    break;
                }
            }
            // Cleared after the lookup, so the recorded weapon is restored only once, even when no
            // row matches it.
            _usedTool = null;
        }
    }

    public void _resetWeapon()
    {
        _usedTool = null;
    }

    /// <summary>
    /// Only the first active weapon is hidden, so this relies on at most one weapon being shown at
    /// a time.
    /// </summary>
    public void _setupWeapon(string _weapon)
    {
        for (int i = 0; i < _weaponslist.Count; i++)
        {
            if (_weaponslist[i]._wepGO.activeInHierarchy)
            {
                _weaponslist[i]._wepGO.SetActive(false);
                break;
            }
        }
        for (int i = 0; i < _weaponslist.Count; i++)
        {
            // Uses the first row whose _wepName occurs in the item string, so rows whose names are
            // substrings of longer names must come later.
            if (_weapon.Contains(_weaponslist[i]._wepName))
            {
                Player.instance._setWeaponState(_weaponslist[i]._wepState, _weaponslist[i]._cmbType);
                gameObject.GetComponent<Player>().animator.Play("_baseIdle", 0, 1);
                // Stopping by name cancels a reveal still waiting from an earlier call, so a quick
                // second equip does not also switch on the first model.
                StopCoroutine("_showWeapon");
                StartCoroutine("_showWeapon", _weaponslist[i]._wepGO);
                _setupRock(_weapon);
                // The handle colour comes from one word of the name: normally the second word, or
                // the third when the name contains "Tigers". For "Flint Oak Axe" the split gives
                // Flint, Oak, Axe, and "Oak" is looked up. Such names need at least two words, or
                // three with "Tigers", or the index is out of range.
                string[] _name = _weapon.Split(' ');
                if (_weapon.Contains("Axe") ||
                    _weapon.Contains("Knife") ||
                    _weapon.Contains("Club") ||
                    _weapon.Contains("Mallet") ||
                    _weapon.Contains("Spear") ||
                    _weapon.Contains("Pick"))
                {
                    string _color = string.Empty;
                    if (_weapon.Contains("Tigers"))
                    {
                        _color = _name[2];
                    }
                    else
                    {
                        _color = _name[1];
                    }
                    _setupHandle(_color);
                }
                break;
            }
        }
    }

    /// <summary>
    /// Each clear method hides every row whose name contains its slot keyword, and the matching
    /// setup method does the same before showing anything.
    /// </summary>
    public void _clearChest()
    {
        for (int i = 0; i < _armourlist.Count; i++)
        {
            if (_armourlist[i]._armourName.Contains("Chest"))
            {
                _armourlist[i]._armourGO.SetActive(false);
            }
        }
    }

    public void _setupChest(string _name)
    {
        for (int i = 0; i < _armourlist.Count; i++)
        {
            if (_armourlist[i]._armourName.Contains("Chest"))
            {
                _armourlist[i]._armourGO.SetActive(false);
            }
        }
        // Activates every row whose name occurs in the given string, not only Chest rows, so one
        // string can switch on several models.
        for (int i = 0; i < _armourlist.Count; i++)
        {
            if (_name.Contains(_armourlist[i]._armourName))
            {
                _armourlist[i]._armourGO.SetActive(true);
            }
        }
    }

    public void _clearLegs()
    {
        for (int i = 0; i < _armourlist.Count; i++)
        {
            if (_armourlist[i]._armourName.Contains("Legs"))
            {
                _armourlist[i]._armourGO.SetActive(false);
            }
        }
    }

    public void _setupLegs(string _name)
    {
        for (int i = 0; i < _armourlist.Count; i++)
        {
            if (_armourlist[i]._armourName.Contains("Legs"))
            {
                _armourlist[i]._armourGO.SetActive(false);
            }
        }
        for (int i = 0; i < _armourlist.Count; i++)
        {
            if (_name.Contains(_armourlist[i]._armourName))
            {
                _armourlist[i]._armourGO.SetActive(true);
            }
        }
    }

    public void _clearShoes()
    {
        for (int i = 0; i < _armourlist.Count; i++)
        {
            if (_armourlist[i]._armourName.Contains("Shoes"))
            {
                _armourlist[i]._armourGO.SetActive(false);
            }
        }
    }

    public void _setupShoes(string _name)
    {
        for (int i = 0; i < _armourlist.Count; i++)
        {
            if (_armourlist[i]._armourName.Contains("Shoes"))
            {
                _armourlist[i]._armourGO.SetActive(false);
            }
        }
        for (int i = 0; i < _armourlist.Count; i++)
        {
            if (_name.Contains(_armourlist[i]._armourName))
            {
                _armourlist[i]._armourGO.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Works like _setupWeapon but also records the shown model in _gatherTool, so _returnWeapon
    /// can hide it later.
    /// </summary>
    public void _setupGather(string _weapon)
    {
        for (int i = 0; i < _weaponslist.Count; i++)
        {
            if (_weaponslist[i]._wepGO.activeInHierarchy)
            {
                _weaponslist[i]._wepGO.SetActive(false);
                break;
            }
        }
        for (int i = 0; i < _weaponslist.Count; i++)
        {
            if (_weapon.Contains(_weaponslist[i]._wepName))
            {
                Player.instance._setWeaponState(_weaponslist[i]._wepState, _weaponslist[i]._cmbType);
                _gatherTool = _weaponslist[i]._wepGO;
                gameObject.GetComponent<Player>().animator.Play("_baseIdle", 0, 1);
                StopCoroutine("_showWeapon");
                StartCoroutine("_showWeapon", _weaponslist[i]._wepGO);
                _setupRock(_weapon);
                string[] _name = _weapon.Split(' ');
                if (_weapon.Contains("Axe") ||
                    _weapon.Contains("Knife") ||
                    _weapon.Contains("Club") ||
                    _weapon.Contains("Mallet") ||
                    _weapon.Contains("Spear") ||
                    _weapon.Contains("Pick"))
                {
                    string _color = string.Empty;
                    if (_weapon.Contains("Tigers"))
                    {
                        _color = _name[2];
                    }
                    else
                    {
                        _color = _name[1];
                    }
                    _setupHandle(_color);
                }
                break;
            }
        }
    }

    /// <summary>
    /// Delays the reveal by 0.1 seconds of scaled time; it is started and stopped by name so a
    /// pending run can be cancelled.
    /// </summary>
    IEnumerator _showWeapon(GameObject _weapon)
    {
        yield return new WaitForSeconds(0.1f);
        _weapon.SetActive(true);
    }

    /// <summary>
    /// Unequips fully: forgets the recorded weapon, sets state 0 with combo type 10, cancels a
    /// pending reveal and hides the shown weapon.
    /// </summary>
    public void _clearAll()
    {
        _resetWeapon();
        Player.instance._setWeaponState(0, 10);
        StopCoroutine("_showWeapon");
        for (int i = 0; i < _weaponslist.Count; i++)
        {
            if (_weaponslist[i]._wepGO.activeInHierarchy)
            {
                _weaponslist[i]._wepGO.SetActive(false);
                break;
            }
        }
        gameObject.GetComponent<Player>().animator.Play("_baseIdle", 0, 1);
    }

    [System.Serializable]
    public class _materialColours
    {
        public string _matName;
        public Color _matColor;
        public _materialColours (string _matname, Color _matcolor)
        {
            _matName = _matname;
            _matColor = _matcolor;
        }
    }

    /// <summary>
    /// _wepState and _cmbType are passed unchanged to Player._setWeaponState.
    /// </summary>
    [System.Serializable]
    public class _weaponsList
    {
        public string _wepName;
        public GameObject _wepGO;
        public int _wepState;
        public int _cmbType;
        public _weaponsList(string _wepname, GameObject _wepgo, int _wepstate, int _cmbtype)
        {
            _wepName = _wepname;
            _wepGO = _wepgo;
            _wepState = _wepstate;
            _cmbType = _cmbtype;
        }

    }

    [System.Serializable]
    public class _armourList
    {
        public string _armourName;
        public GameObject _armourGO;
        public _armourList(string _armourname, GameObject _armourgo)
        {
            _armourName = _armourname;
            _armourGO = _armourgo;
        }
    }
}
