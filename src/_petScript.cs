/*
 * Drives the pet UI and spawns the player's pet. _setUpPanel takes a pet card's data and works out
 * the level from experience with _getLv. It then fills the HUD and panel labels and bars, and,
 * when Player.instance has no pet yet, instantiates the matching animal prefab near the player and
 * turns it into an AI-driven pet. _getPetIcon, _getStats and _checkStatus each look up a species
 * by taking the first _animals entry whose _Name occurs inside the card name. _nextExpGoal, _maxHp
 * and _statusNmb are shared fields that are written as side effects and read afterwards.
 */
using GameSparks.Core;
using System;
using GameSparks.Api.Requests;
using UnityEngine;
using UnityEngine.UI;

public class _petScript : MonoBehaviour 
{
    /// <summary>
    /// Set in Awake; if several _petScript objects wake, the last one is the instance other scripts
    /// reach.
    /// </summary>
    public static _petScript instance;

    public GameObject _petPanel;
    public GameObject _spawningGO;

    public GameObject _attackBtn;
    public GameObject _followBtn;
    public GameObject _stopBtn;
    public GameObject _summonBtn;
    public GameObject _recallBtn;

    public Text _cardName;
    public Text _gameName;
    public Text _level;
    public Text _healthText;
    public Text _status;
    public Text _expText;

    public Text _panelLv;
    public Text _panelExp;
    public Text _panelHp;
    public Text _panelStats01;
    public Text _panelStats02;
    public Image _petCard;

    public Image _panelPetIcon;
    public Text _panelGameName;
    public Text _miniPanelGameName;

    public Image _lerpLayer;
    public Image _fillHp;
    public Slider _hpSlider;
    public Image _expBar;

    public Image _hpBarPanel;
    public Image _expBarPanel;

    public float _currentHp;
    /// <summary>
    /// Written by _getLv as the experience threshold the pet is working toward; it must be set
    /// before any Exp label or bar divides by it.
    /// </summary>
    public float _nextExpGoal;
    public float _maxHp;

    /// <summary>
    /// 0, 1 or 2 for baby, juvenile or adult, written by _checkStatus and copied into a newly
    /// spawned pet's AI._status.
    /// </summary>
    public int _statusNmb;

    #region Set Name

    public InputField _inputField;

    #endregion

    void Awake()
    {
        instance = this;
    }

    #region Pet Panel Script

    public string _cardStg;
    public int _currentLevel;
    public int _currentExp;
    public Text _currentStateExp;

    public string _cardNameStg;

    /// <summary>
    /// The order of steps matters: _getLv sets _nextExpGoal and _checkStatus sets _statusNmb before
    /// the labels and the spawned pet read them. The stat arguments go only to a newly spawned
    /// pet's AI; the panel's stat column comes from species base values in _getStats.
    /// </summary>
    public void _setUpPanel(Sprite _card, int _expNmb, string cardName, string _gameName, int _curHp, int str, int qui, int vit, int tou, int refl, int rag, int exp)
	{
        _panelGameName.text = _gameName;
        _miniPanelGameName.text = _gameName;
        _petCard.sprite = _card;
        _currentHp = _curHp;
        int _lv = _getLv(_expNmb);
        _currentLevel = _lv;
        _status.text = _checkStatus(_lv, cardName).ToString();
        _expText.text = "Exp : " + _expNmb + "/" + _nextExpGoal;
        _level.text = "lv " + _lv;
        _cardName.text = cardName;
        _cardNameStg = cardName;
        // _cardStg must be set before _getStats, which looks up species base stats by it;
        // _getStats also reads _currentHp, set above.
        _cardStg = cardName;
        _getStats(_lv);
        _expBar.fillAmount = _expNmb / _nextExpGoal;

        // Replaces the _maxHp that _getStats just wrote, this time from the card's own vitality
        // plus level, truncated to int. With a _maxHpAtt of 10, a _maxHpLv of 5, vit 7 and level 3
        // this gives 10*10 + 5*3 = 115.
        _maxHp = (int)(_statFormula.instance._maxHpAtt * (vit + _lv) + _statFormula.instance._maxHpLv * _lv);
        _refreshStatus();
        
        _healthText.text = "HP : " + _curHp + "/" + _maxHp;
        // _maxHp is a float, so 57/115 yields about 0.5 rather than integer zero.
        _hpSlider.value = _curHp/_maxHp;
        _hpBarPanel.fillAmount = _curHp / _maxHp;
        _lerpLayer.fillAmount = _curHp/_maxHp;

        _panelLv.text = "lv " + _lv;
        _panelHp.text = "HP : " + _currentHp + "/" + _maxHp;
        _panelExp.text = "EXP : " + _expNmb + "/" + _nextExpGoal;

        Sprite _icon = _getPetIcon(cardName);

        if(_icon != null)
        _panelPetIcon.sprite = _icon;

        _expBarPanel.fillAmount = _expNmb / _nextExpGoal;
        gameObject.SetActive(true);

        // Spawning happens only while the player has no pet, so later calls just refresh the UI.
        if(Player.instance._pet == null)
        {
            for (int i = 0; i < _spawningScript.instance._animals.Count; i++)
            {
                if (cardName.Contains(_spawningScript.instance._animals[i]._Name))
                {
                    // A random angle and a 2-unit offset place the pet on a circle of radius 2
                    // around the player, at a fixed height of 0.31.
                    float _dirNmb = UnityEngine.Random.Range(0f, 2.0f * Mathf.PI);

                    Vector3 _dirVct = new Vector3(Mathf.Sin(_dirNmb), 0f, Mathf.Cos(_dirNmb));
                    _dirVct *= 2;

                    Vector3 _posVct = new Vector3(Player.instance.transform.position.x, 0.31f, Player.instance.transform.position.z);
                    GameObject _GO = Instantiate(_spawningScript.instance._animals[i]._animalGO, _posVct - _dirVct, Quaternion.identity);
                    // Strips Unity's clone suffix so the object name equals the prefab name.
                    _GO.name = _GO.name.Replace("(Clone)", string.Empty);

                    _GO.AddComponent<AI>();
                    _GO.GetComponent<AI>()._status = _statusNmb;

                    // A trigger collider plus a kinematic, gravity-free Rigidbody makes the pet
                    // move only when scripts move it, not under physics forces.
                    _GO.GetComponent<BoxCollider>().isTrigger = true;
                    _GO.layer = 0;

                    _GO.AddComponent<Rigidbody>();
                    _GO.GetComponent<Rigidbody>().mass = 100f;
                    _GO.GetComponent<Rigidbody>().useGravity = false;
                    _GO.GetComponent<Rigidbody>().isKinematic = true;

                    _GO.GetComponent<AI>()._followDistance = 3f;
                    _GO.GetComponent<AI>()._animSpeed = 1f;
                    _GO.GetComponent<AI>()._movementSpeed = 2.5f;
                    _GO.GetComponent<AI>()._lerpSpeed = 0.1f;
                    _GO.GetComponent<AI>().waitTime = 2f;

                    _GO.GetComponent<AI>()._attackDistance = 2f;

                    // Pet Stats
                    _GO.GetComponent<AI>()._affinity = 50;
                    _GO.GetComponent<AI>()._strength = str;
                    _GO.GetComponent<AI>()._quickness = qui;
                    _GO.GetComponent<AI>()._vitality = vit;
                    _GO.GetComponent<AI>()._toughness = tou;
                    _GO.GetComponent<AI>()._reflexes = refl;
                    _GO.GetComponent<AI>()._rage = rag;
                    _GO.GetComponent<AI>()._expertise = exp;
                    _GO.GetComponent<AI>()._lv = _lv;
                    _GO.GetComponent<AI>()._currentUnitHealth = _curHp;

                    _GO.tag = "Pet";
                    // The selection and map icon references are copied into AI before _rex is
                    // destroyed, so AI keeps them after that component is gone.
                    _GO.GetComponent<AI>()._selection = _GO.GetComponent<_rex>()._selection;
                    _GO.GetComponent<AI>()._mapIcon = _GO.GetComponent<_rex>()._mapIcon;
                    Destroy(_GO.GetComponent<_rex>());
                    Destroy(_GO.GetComponent<ObjectScript>());

                    // Registering the pet here is what makes later calls skip spawning.
                    Player.instance._pet = _GO; 

                    _GO.GetComponent<AI>()._start01();
                    _GO.SetActive(false);
                    // Health is reassigned after _start01, so the card's value stands whatever
                    // _start01 set it to; the pet itself stays inactive.
                    _GO.GetComponent<AI>()._currentUnitHealth = _curHp;

                    break;
                }
            }
        }
        PlayerStats.instance._refreshExpPet();
    }

    public void _refreshStatus()
    {
        _status.text = _checkStatus(_currentLevel, _cardNameStg).ToString();
    }

    /// <summary>
    /// Returns the first index whose threshold exceeds the experience, and stores that threshold in
    /// _nextExpGoal. With thresholds 100, 250, 500: exp 50 gives index 0, reported as level 1 with
    /// goal 100; exp 120 gives level 1 with goal 250.
    /// </summary>
    public int _getLv(int _expNmb)
    {
        int _lv = 0;

        for (int i = 0; i < PlayerStats.instance.LvData.Length; i++)
        {
            if(_expNmb < (int)PlayerStats.instance.LvData[i])
            {
                _nextExpGoal = (int)PlayerStats.instance.LvData[i];

                _lv = i;
                // Index 0 means experience below the first threshold, and that is shown as level
                // 1.
                if(_lv == 0)
                {
                    _lv = 1;
                }
                if (_lv == -1)
                {
                    _lv = 1;
                }
                return _lv;
            }
        }
        // Experience at or above every threshold yields the last index as the level and the last
        // threshold as the goal; with the thresholds above, exp 600 gives level 2 and goal 500.
        _nextExpGoal = (int)PlayerStats.instance.LvData[PlayerStats.instance.LvData.Length - 1];
        return PlayerStats.instance.LvData.Length - 1;

    }

    /// <summary>
    /// Returns the icon of the first matching species, or null when none matches, in which case
    /// _setUpPanel keeps the current sprite.
    /// </summary>
    public Sprite _getPetIcon(string _cardName)
    {
        for(int i = 0; i < _spawningGO.GetComponent<_spawningScript>()._animals.Count; i++)
        {
            if(_cardName.Contains(_spawningGO.GetComponent<_spawningScript>()._animals[i]._Name))
            {
                return _spawningGO.GetComponent<_spawningScript>()._animals[i]._iconSprite;
            }
        }
        return null;
    }

    /// <summary>
    /// Recomputes the panel's stat columns and HP bars for a level, using the species found by
    /// _cardStg.
    /// </summary>
    public void _getStats(int lv)
    {
        // Fallback base stats, used when no species matches _cardStg.
        int _str = 5;
        int _qui = 10;
        int _vit = 7;
        int _tou = 2;
        int _refl = 30;
        int _rag = 4;
        int _exp = 5;


        for (int i = 0; i < _spawningGO.GetComponent<_spawningScript>()._animals.Count; i++)
        {
            if (_cardStg.Contains(_spawningGO.GetComponent<_spawningScript>()._animals[i]._Name))
            {
                _str = _spawningGO.GetComponent<_spawningScript>()._animals[i]._baseStr;
                _qui = _spawningGO.GetComponent<_spawningScript>()._animals[i]._baseQui;
                _vit = _spawningGO.GetComponent<_spawningScript>()._animals[i]._baseVit;
                _tou = _spawningGO.GetComponent<_spawningScript>()._animals[i]._baseTou;
                _refl = _spawningGO.GetComponent<_spawningScript>()._animals[i]._baseRefl;
                _rag = _spawningGO.GetComponent<_spawningScript>()._animals[i]._baseRag;
                _exp = _spawningGO.GetComponent<_spawningScript>()._animals[i]._baseExper;

                break;
            }
        }

        // Every stat gains one point per level; for example, a base quickness of 10 at level 4
        // shows 14.
        _str += lv;
        _qui += lv;
        _vit += lv;
        _tou += lv;
        _refl += lv;
        _rag += lv;
        _exp += lv;

        // Uses the levelled vitality, while _setUpPanel adds the level to the card's vitality
        // instead; whichever runs last sets _maxHp.
        _maxHp = (int)(_statFormula.instance._maxHpAtt * _vit + _statFormula.instance._maxHpLv * lv);

        string _checkStats = _str + "\n" +
                      _qui + "\n" +
                      _vit + "\n" +
                      _tou + "\n" +
                      _refl + "\n" +
                      _rag + "\n" +
                      _exp.ToString();

        float _hp = _currentHp / _maxHp;
        _hpSlider.value = _hp;
        _lerpLayer.fillAmount = _hp;
        _hpBarPanel.fillAmount = _hp;

        _panelStats01.text = _checkStats;

        // The derived-stat column is filled only once a pet exists; otherwise it keeps its
        // previous text.
        if(Player.instance._pet != null)
        {
            _checkStats = Player.instance._pet.GetComponent<AI>()._maxHp + "\n" +
                      Player.instance._pet.GetComponent<AI>()._def + "\n" +
                      Player.instance._pet.GetComponent<AI>()._atkSpd + "\n" +
                      Player.instance._pet.GetComponent<AI>()._evs + "\n" +
                      Player.instance._pet.GetComponent<AI>()._acc + "\n" +
                      Player.instance._pet.GetComponent<AI>()._critRate + "%" + "\n" +
                      Player.instance._pet.GetComponent<AI>()._critDmg + "%";

            _panelStats02.text = _checkStats;
        }
    }

    /// <summary>
    /// Builds the status text as the species' _Status followed by a life stage, and sets _statusNmb
    /// as a side effect. It returns an empty string if no species matches and the level is below 1.
    /// </summary>
    public string _checkStatus(int _lvInt, string _name)
    {
        string _statusAdd = string.Empty;

        for(int i = 0; i < _spawningGO.GetComponent<_spawningScript>()._animals.Count; i++)
        {
            if(_name.Contains(_spawningGO.GetComponent<_spawningScript>()._animals[i]._Name))
            {
                _statusAdd += _spawningGO.GetComponent<_spawningScript>()._animals[i]._Status;
                break;
            }
        }

        // Thresholds are checked from the highest down: 69 and above is adult, 29 to 68 is
        // juvenile, 1 to 28 is baby. Below 1 only the species text is returned, and _statusNmb
        // keeps its old value.
        if (_lvInt >= 69)
        {
            _statusAdd += " Adult Pet";
            _statusNmb = 2;
            return _statusAdd;
        }
        else if (_lvInt >= 29)
        {
            _statusAdd += " Juvenile Pet";
            _statusNmb = 1;
            return _statusAdd;
        }
        else if (_lvInt >= 1)
        {
            _statusAdd += " Baby Pet";
            _statusNmb = 0;
            return _statusAdd;
        }

        return _statusAdd;
    }

    #region Pet Panel Button
    /// <summary>
    /// Recomputes stats each time the panel opens, using the level stored by the last _setUpPanel.
    /// </summary>
    public void _openPetPanel()
    {
        _petPanel.SetActive(true);
        _getStats(_currentLevel);
    }

    public void _closePetPanel()
    {
        _petPanel.SetActive(false);
    }
    #endregion


    #endregion

    #region Pet Naming Mehtod
    /// <summary>
    /// Stores the typed name on the item in equipment slot 14, mirrors it to the three name labels,
    /// then calls SaveInventory.
    /// </summary>
    public void _setPetName()
    {
        _equipmentScript.Instance._equipmentSlots[14].GetComponent<_uniqueItem>()._gameName = _inputField.text;
        _gameName.text = _inputField.text;
        _miniPanelGameName.text = _inputField.text;
        _panelGameName.text = _inputField.text;
        _equipmentScript.Instance.SaveInventory();
    }
    #endregion
}
