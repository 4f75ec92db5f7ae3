/*
 * Drives one hostile creature. It turns its base attributes and level into combat stats, binds a
 * pooled health panel, and on each fixed step runs a leashed chase-and-attack loop plus timed
 * health effects. Animation events call HIT to roll hit, crit and damage against a Player or AI
 * target, then call _reset or Calculate to hand control back to the chase. Incoming damage goes
 * through DecreaseHealth, which tallies it per combat code so _shutDown can turn those tallies
 * into experience on death. Status effects run as coroutines that add percentages of the base
 * stats; they are tracked in _currentstatus and undone on expiry or early stop.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Needs a NavMeshAgent, an Animator and a BoxCollider on the same object. It also reads the scene
/// singletons _spawningScript, _statFormula, _harperScript, Player and PlayerStats, so these must
/// exist before Start and _set run.
/// </summary>
public class _rex : MonoBehaviour
{
    [Header("&-Main Stats")]
    public GameObject _mapIcon;
    /// <summary>
    /// Destroyed one second after death, together with the _selectionScript child.
    /// </summary>
    public GameObject _selection;

    /// <summary>
    /// Paid in full under experience code 19 on death, whoever dealt the damage, and given to the
    /// pet as well when the pet is ready.
    /// </summary>
    public float _experience;
    public float _babySpawnRate;

    /// <summary>
    /// One damage tally per combat type. DecreaseHealth adds to these by its _cmbType code (10
    /// here, 11 to 17 and 20 as noted beside each), and _sendCombatExp turns them into experience
    /// percentages.
    /// </summary>
    public float _rawDmg;

    public float _choDmg; //=11
    public float _knifeDmg; //=12
    public float _axeDmg; //=13
    public float _spearDmg; //=14
    public float _clubDmg; //=15
    public float _malletDmg; //=16
    public float _bowDmg; // = 17
    public float _petDmg; //= 20

    /////AI CHASE
    //---
    public bool _isAggravated;
    /// <summary>
    /// Inside this distance from the target the creature stops and plays its attack. SafeDistance
    /// below is the radius that turns on _isAggravated.
    /// </summary>
    public float _attackDistance;
    public float SafeDistance;
    /// <summary>
    /// Gates the whole chase block in FixedUpdate. It is cleared when an attack starts and set
    /// again by _reset or Calculate at the end of the attack clip.
    /// </summary>
    public bool _attackFree;

    /// <summary>
    /// Spawn position captured in Awake. Both the leash distance and the walk home are measured
    /// from here.
    /// </summary>
    public Vector3 _myBasePosition;

    /// <summary>
    /// Must be set whenever _attackFree is true, because FixedUpdate reads its position on every
    /// step. DecreaseHealth falls back to the player when it is null.
    /// </summary>
    public GameObject _rexTarget;
    /// <summary>
    /// Leash radius around _myBasePosition; moving past it sends the creature home.
    /// </summary>
    public float _allowedDistance;
    //---

    public Transform _myCurrentPosition;
    private NavMeshAgent _navAgent;

    private Animator _animator;

    /// <summary>
    /// Reset forces the walk home even inside the leash; HIT sets it when an AI target's health is
    /// at or below zero. WaitCheck blocks a new chase while an attack clip plays.
    /// </summary>
    public bool Reset;
    public bool WaitCheck;
    ////AI CHASE
    //--- stats base

    public int _lv;

    /// <summary>
    /// Base attributes, copied from the matching spawn entry and raised by _lv in _calculateStats.
    /// </summary>
    public int _strength;
    public int _quickness;
    public int _vitality;
    public int _toughness;
    public int _reflexes;
    public int _rage;
    public int _expertise;
    public int _affinity;

    /// <summary>
    /// Current combat stats. Percentage effects add amounts to these and later remove them.
    /// </summary>
    public int _atk;
    public int _def;
    public int _atkSpd;
    public int _critRate;
    public int _critDmg;
    public int _maxHp;
    public int _evs;
    public int _acc;
    public int _movSpd;

    /// <summary>
    /// Copies of the stats as first calculated. Effects scale from these rather than from the
    /// current values, so applying and then removing the same effect moves a stat by the same
    /// integer amount.
    /// </summary>
    public int _batk;
    public int _bdef;
    public int _batkSpd;
    public int _bcritRate;
    public int _bcritDmg;
    public int _bmaxHp;
    public int _bevs;
    public int _bacc;
    public int _bmovSpd;

    /// <summary>
    /// _atkSpd divided by 5, fed to the animator's _speed float.
    /// </summary>
    private float _atkSpeedAnim;
    /// <summary>
    /// Half-width of the damage roll around the base damage, taken from _statFormula.
    /// </summary>
    private int _dmgVar;

    ////////////////ALWAYS///////////////////
    public bool _notAvoidable;
    public bool _trueDamage;
    public bool _critFix;
    public bool _critLock;
    public bool _missFix;
    /// <summary>
    /// Set by interrupt and cleared by _reset or Calculate.
    /// </summary>
    public bool interrupted;
    public bool _cantSpcAttack;
    public bool _cantMove;
    public bool _cantAttack;
    public bool _specialAttack;
    /// <summary>
    /// Decides whether _setPuppetSpeed routes to a Player on this object or to this component's nav
    /// agent.
    /// </summary>
    private bool _playerPuppet;
    /////////////////////////////////////////

    public int _status = 1;//---

    /// <summary>
    /// _backSpeed is the nav speed while returning home; _movSpeed is restored once home is
    /// reached.
    /// </summary>
    public float _backSpeed = 7f;
    public float _movSpeed = 5f;
    //---
    public string _unitName;

    /// <summary>
    /// These panel references are filled by _set from the pooled panel.
    /// </summary>
    public Image _unitImage;
    public Sprite _unitSprite;

    public Text _unitNameText;
    public Text _unitLvText;
    public Text _unitHealthText;

    /// <summary>
    /// A float, so per-step effect amounts below one point can build up. It is shown rounded
    /// through ToString("0").
    /// </summary>
    public float _currentUnitHealth;

    public Slider _unitHealthSlider;
    public Image _sliderFill;
    /// <summary>
    /// The panel's original fill colour, saved in _set and restored by CalculateColor when no
    /// effect remains.
    /// </summary>
    public Color _fillColor;

    ////effects
    public float _positiveBonus;
    /// <summary>
    /// Each active effect adds ten times its _effectAmount to one of these two totals, chosen by
    /// _effectType (0 counts as negative). Their difference sets _effectsAmount and the cursor
    /// count.
    /// </summary>
    public float _negativeBonus;

    /// <summary>
    /// One entry per running effect, added by _applyEffect and removed by RemoveColor. Entries are
    /// found by a substring match on the effect name.
    /// </summary>
    public List<_currentStatus> _currentstatus = new List<_currentStatus>();

    //skill
    public List<GameObject> Data = new List<GameObject>();
    private int _mySkill;
    /// <summary>
    /// Every effect coroutine started by _passEffect, in start order. _applyEffect finds its own
    /// handle here by index, so entries must not be removed or reordered.
    /// </summary>
    public List<Coroutine> Coroutines = new List<Coroutine>();
    /// <summary>
    /// _underEffects turns on the per-step health change in FixedUpdate, and _effectsAmount is that
    /// change in health points per fixed step.
    /// </summary>
    public bool _underEffects;
    public float _effectsAmount;

    /// <summary>
    /// Panel taken from the _hostilePanel pool in _set.
    /// </summary>
    public GameObject _unitPanelTab;

    /////////////LERP
    public Image _lerpLayer;
    public float _lerpSpeed;
    public bool _lerpNeeded;

    public List<GameObject> _mySkills = new List<GameObject>();
    /// <summary>
    /// Holds the most recently started effect coroutine.
    /// </summary>
    private Coroutine _routine;

    /// <summary>
    /// The cast bar fills over waitTime seconds while _castTime is set.
    /// </summary>
    public Image _skillBar;
    public Image _skillImage;
    public GameObject _skillBarObj;
    public bool _castTime;
    public float waitTime = 5;

    /// <summary>
    /// The tameable marker is shown only for status 0.
    /// </summary>
    public Image _tameable;

    /// <summary>
    /// Animator speed restored when the cast bar fills or when interrupt runs.
    /// </summary>
    public float _attackSpeedAnimSaved;

    /// <summary>
    /// Dead state. It is set on death, or preset for a loaded corpse, in which case Start shows the
    /// end of the death clip and _set skips the panel.
    /// </summary>
    public bool _inactive;//load/preserve

    /// <summary>
    /// Caches components and the spawn position before any Start runs. _myCurrentPosition holds the
    /// live Transform, so it follows the creature as it moves.
    /// </summary>
    void Awake()
    {
        //getting present hosile's base location
        _myBasePosition = GetComponent<Transform>().position;

        _myCurrentPosition = GetComponent<Transform>();
        _navAgent = GetComponent<NavMeshAgent>();

        _animator = GetComponent<Animator>();
    }

    /// <summary>
    /// Scales the creature without scaling its map icon: the icon is unparented, the root is
    /// scaled, and the icon is reparented. Assigning transform.parent keeps the world transform, so
    /// the icon keeps its world size.
    /// </summary>
    void ChangeParentScale(Vector3 scale)//called when the map hides
    {
        _mapIcon.transform.parent = null;

        gameObject.transform.localScale = scale;

        _mapIcon.transform.parent = gameObject.transform;
    }

    /// <summary>
    /// Applies the tier model and size for _status, then either shows a loaded corpse or builds the
    /// panel and stats. The panel is built only when the live flag on TEST.instance is false; with
    /// the flag set, Start does not call _set.
    /// </summary>
    void Start()
    {
        if ((gameObject.GetComponent<_tierScript>() != null))
        {
            if (gameObject.GetComponent<_tierScript>())
            {
                // Turns on every model object listed for this status, so _status must be a valid
                // index into _Animals.
                for (int i = 0; i < gameObject.GetComponent<_tierScript>()._Animals[_status]._model.Length; i++)
                {
                    gameObject.GetComponent<_tierScript>()._Animals[_status]._model[i].SetActive(true);
                }
            }
            // Uniform scale from the tier's _size: a _size of 1.5 gives (1.5, 1.5, 1.5).
            Vector3 tempscale = new Vector3(gameObject.GetComponent<_tierScript>()._Animals[_status]._size, gameObject.GetComponent<_tierScript>()._Animals[_status]._size, gameObject.GetComponent<_tierScript>()._Animals[_status]._size);
            ChangeParentScale(tempscale);
        }

        if (_inactive)
            _loadInactive();

        if (!TEST.instance.GamesparksLive)
        {
            _set();
        }
    }

    /// <summary>
    /// Binds a pooled hostile panel and fills it. Texts and images are picked by index from
    /// GetComponentsInChildren, which lists them in hierarchy order, so this depends on the panel's
    /// child order.
    /// </summary>
    public void _set()
    {
        if (_inactive)
        {
            return;
        }

        _unitPanelTab = _hostilePanel.instance.GetPooledObject();

        _unitPanelTab.name = _unitName;

        _unitHealthSlider = _unitPanelTab.GetComponentInChildren<Slider>();

        Text[] _texts = _unitPanelTab.GetComponentsInChildren<Text>();

        // Text order in the panel: 0 is the name, 1 the level, 2 the health.
        _unitNameText = _texts[0];

        // Status codes are 0 baby, 1 juvenile and 2 adult. Any other value leaves the name text as
        // the panel had it.
        if (_status == 0)
        {
            _unitNameText.text = "baby " + _unitName;
        }
        if (_status == 1)
        {
            _unitNameText.text = "juvenile " + _unitName;
        }
        if (_status == 2)
        {
            _unitNameText.text = "adult " + _unitName;
        }

        _unitLvText = _texts[1];

        _unitHealthText = _texts[2];

        // Takes the first Image in hierarchy order, which can be one on the panel root itself.
        _unitImage = _unitPanelTab.GetComponentInChildren<Image>();

        Image[] _images = _unitPanelTab.GetComponentsInChildren<Image>();

        // Image indices 2, 3 and 4 are the trailing layer, the fill and the tameable marker.
        // Adding or reordering Images in the panel shifts these.
        _lerpLayer = _images[2];
        _sliderFill = _images[3];
        _tameable = _images[4];

        // Only babies (status 0) show the tameable marker; both the object and the component are
        // toggled.
        if(_status != 0)
        {
            _tameable.gameObject.SetActive(false);
            _tameable.enabled = false;
        }
        else
        {
            _tameable.gameObject.SetActive(true);
            _tameable.enabled = true;
        }

        _fillColor = _sliderFill.color;

        // Stats must exist before the level and health texts below are written.
        _calculateStats();

        _currentUnitHealth = _maxHp;

        _unitLvText.text = "LV " + _lv.ToString();
        _unitHealthText.text = _maxHp.ToString("0");

        _sliderFill.fillAmount = 1;
        _lerpLayer.fillAmount = 1;
    }

    /// <summary>
    /// Does nothing for a dead creature. Otherwise it advances the cast bar, applies effect healing
    /// or damage, eases the trailing bar and runs the chase. Disabling this component at the end of
    /// a return home stops all four until DecreaseHealth enables it again.
    /// </summary>
    void FixedUpdate()
    {
        if (!_inactive)
        {
            if (_castTime)
            {
                // Time.deltaTime inside FixedUpdate is the fixed step, so the bar gains step
                // divided by waitTime per call. With waitTime 5 and a 0.02 s step that is 0.004
                // per call, full after 250 steps or 5 seconds.
                _skillBar.fillAmount += (1.0f / waitTime) * Time.deltaTime;

                // Image clamps fillAmount to 1, so this equality is reached. It then restores the
                // saved animator speed on every step while the bar stays full and _castTime stays
                // set.
                if (_skillBar.fillAmount == 1)
                {
                    _animator.SetFloat("_speed", _attackSpeedAnimSaved);
                }
            }

            // The effect amount is applied per fixed step, not per second: an _effectsAmount of 2
            // with a 0.02 s step changes health by 100 per second.
            if (_underEffects)
            {
                if (_effectsAmount > 0)
                {
                    if (_currentUnitHealth <= _maxHp)
                    {
                        _currentUnitHealth += _effectsAmount;
                        if (_currentUnitHealth > _maxHp) _currentUnitHealth = _maxHp;
                        _unitHealthText.text = _currentUnitHealth.ToString("0");
                        // The trailing layer is moved to the old slider value before the slider
                        // changes, so the layer shows the change from this step.
                        _lerpLayer.fillAmount = _unitHealthSlider.value;
                        _unitHealthSlider.value = (_currentUnitHealth / _maxHp);
                    }
                }
                if(_effectsAmount < 0)
                {
                    // Effect damage can take health below zero in one step; the check further down
                    // then ends the creature.
                    if(_currentUnitHealth >= 0)
                    {
                        _currentUnitHealth += _effectsAmount;
                        _unitHealthText.text = _currentUnitHealth.ToString("0");
                        _lerpLayer.fillAmount = _unitHealthSlider.value;
                        _unitHealthSlider.value = (_currentUnitHealth / _maxHp);
                    }
                }
                
                // With no trailing animation pending, the layer simply tracks the slider.
                if (!_lerpNeeded)
                {
                    _lerpLayer.fillAmount = _unitHealthSlider.value;
                }
                if(_currentUnitHealth<=0)
                {
                    _inactive = true;
                    _shutDown();
                }

            }

            // Eases the trailing layer toward the slider by the fraction _lerpSpeed each step:
            // from 0.8 to 0.5 with 0.1 it goes 0.77, then 0.743, and so on. It finishes once
            // within 0.001 above the slider. After a heal the layer sits below the slider, so it
            // finishes on the next step.
            if (_lerpNeeded)
            {
                _lerpLayer.enabled = true;

                _lerpLayer.fillAmount = Mathf.Lerp(_lerpLayer.fillAmount, _unitHealthSlider.value, _lerpSpeed);

                if (_lerpLayer.fillAmount < _unitHealthSlider.value + 0.001f)
                {
                    _lerpNeeded = false;
                    _lerpLayer.enabled = false;
                }
            }

            ////AI CHASE
            if (_attackFree)
            {
                // Distance is the leash check measured from spawn; EnemyDistance decides aggro and
                // attack range.
                float Distance = Vector3.Distance(_myBasePosition, this.gameObject.transform.position);

                float EnemyDistance = Vector3.Distance(_rexTarget.transform.position, this.gameObject.transform.position);

                if (Distance < _allowedDistance && Reset == false)
                {
                    if (EnemyDistance < SafeDistance)
                    {
                        // Once set, this stays true until the creature gets home, so a target that
                        // leaves SafeDistance is still chased inside the leash.
                        _isAggravated = true;
                    }

                    if (_isAggravated && WaitCheck == false)
                    {
                        _navAgent.enabled = true;
                        // Sets the destination again on every step, so the agent follows a moving
                        // target.
                        _navAgent.SetDestination(_rexTarget.transform.position);
                        _animator.SetBool("_moving", true);
                        _animator.SetBool("_attack", false);
                    }

                    // Entering attack range stops the agent and clears _attackFree. That suspends
                    // this whole block until _reset or Calculate runs at the end of the attack
                    // clip.
                    if (EnemyDistance < _attackDistance && WaitCheck == false)
                    {
                        _attackFree = false;
                        _navAgent.enabled = false;
                        WaitCheck = true;

                        transform.LookAt(_rexTarget.transform.localPosition);

                        Quaternion _temp = transform.rotation;
                        // Zeroes the x Euler angle, so the creature turns only around the vertical
                        // axis and keeps yaw and roll.
                        _temp.eulerAngles = new Vector3(0, _temp.eulerAngles.y, _temp.eulerAngles.z);

                        transform.rotation = _temp;

                        _animator.SetBool("_attack", true);
                        _animator.SetBool("_moving", false);
                    }
                }
                else
                {
                    // Outside the leash, or after Reset, the creature walks home at _backSpeed.
                    // Reset stays set, so it keeps going home even after it re-enters the leash.
                    _navAgent.speed = _backSpeed;
                    Reset = true;
                    _navAgent.enabled = true;
                    _navAgent.SetDestination(_myBasePosition);
                    _animator.SetBool("_moving", true);
                    _animator.SetBool("_attack", false);

                    // Home counts as reached when x and z are both within 0.1 of the base; height
                    // is not compared.
                    if (Mathf.Abs(_myCurrentPosition.position.x - _myBasePosition.x) < 0.1f)
                    {
                        if (Mathf.Abs(_myCurrentPosition.position.z - _myBasePosition.z) < 0.1f)
                        {
                            // Restores normal speed, clears all chase state and the target, and
                            // disables this component. DecreaseHealth later enables it again with
                            // the player as target.
                            _navAgent.speed = _movSpeed;
                            _animator.SetBool("_attack", false);
                            _animator.SetBool("_moving", false);
                            Reset = false;
                            WaitCheck = false;

                            // At the end of patrol no target is needed
                            _rexTarget = null;

                            _isAggravated = false;
                            this.enabled = false;
                        }
                    }
                }
            }
        }
    }
    ////AI CHASE

    public void _shutDown()
    {
        // The kill sequence zeroes health, pays out experience from the damage tallies, hides the
        // panel, plays the death clip, shrinks the collider, drops this creature from the player's
        // enemy list and schedules cleanup after one second. Callers set _inactive first so
        // FixedUpdate stops driving the creature.
        _animator.SetBool("Repeat", true);

        _currentUnitHealth = 0;
        _unitHealthText.text = _currentUnitHealth.ToString("0");

        _sendCombatExp();

        _unitPanelTab.SetActive(false);
        _animator.SetBool("_attack", false);
        _animator.SetBool("_moving", false);
        _animator.SetBool("Death", true);

        // The box collider is reduced to a unit cube for the corpse.
        GetComponent<BoxCollider>().size = new Vector3(1, 1, 1);

        // Removes only the first matching entry and then stops, because the list changes during
        // the loop.
        for (int i = 0; i < Player.instance.GetComponent<Player>()._enemiesData.Count; i++)
        {
            if (this.gameObject == Player.instance.GetComponent<Player>()._enemiesData[i].gameObject)
            {
                Player.instance.GetComponent<Player>()._enemiesData.Remove(this.gameObject);
                break;
            }
        }

        StartCoroutine("_waitDeath");
    }

    /// <summary>
    /// Shows a creature that is already dead on load. Play at normalized time 1 jumps to the last
    /// frame of the Death state, and no experience is paid and no panel is used.
    /// </summary>
    public void _loadInactive()
    {
        _animator.SetBool("_attack", false);
        _animator.SetBool("_moving", false);
        _animator.SetBool("Death", true);
        _animator.Play("Death",0,1);

        GetComponent<BoxCollider>().size = new Vector3(1, 1, 1);

        StartCoroutine("_waitDeath");
    }

    /// <summary>
    /// Plays the death clip from its start, with the same collider and cleanup steps as
    /// _loadInactive but no experience and no list change.
    /// </summary>
    public void _deathPlay()
    {
        _animator.SetBool("_attack", false);
        _animator.SetBool("_moving", false);
        _animator.SetBool("Death", true);

        GetComponent<BoxCollider>().size = new Vector3(1, 1, 1);

        StartCoroutine("_waitDeath");
    }

    /// <summary>
    /// After one second, removes the selection objects and then this component only. The
    /// GameObject, with its model and animator, stays in the scene.
    /// </summary>
    IEnumerator _waitDeath()
    {
        yield return new WaitForSeconds(1f);

        Destroy(_selection);
        Destroy(this.gameObject.GetComponentInChildren<_selectionScript>().gameObject);

        Destroy(this);
    }

    ////ANIMATION-----ATTACK
    public void HIT()//called in animation event
    {
        ////////////////////////normal hit/////////////////
        int _attackType = Random.Range(0, 3);

        // Random.Range with ints excludes the maximum, so the next attack variant is 0, 1 or 2.
        _animator.SetInteger("_attackType", _attackType);

        // Player targets use the player's _evs and _def. The AI branch below also guards against
        // zero evasion and tracks whether its target has died.
        if (_rexTarget.GetComponent<Player>() != null) //hit humans
        {
            float _overallAccuracy = (_affinity * _acc) / _rexTarget.GetComponent<Player>()._evs;

            if (_overallAccuracy > 100) _overallAccuracy = 100;

            _overallAccuracy = 100;

            // Random.Range(0, 100) gives 0 to 99, so with _overallAccuracy at 100 every roll
            // passes this check.
            int Accurate = Random.Range(0, 100);

            if (Accurate <= _overallAccuracy)
            {
                // A crit happens when the roll from 0 to 99 is at most _critRate, so a rate of N
                // crits on N+1 rolls in 100, and a rate of 0 still crits on a roll of 0.
                int _critcheck = Random.Range(0, 100);

                if (_critcheck <= _critRate)
                {
                    // Crit damage is _critDmg times _atk, plus or minus _dmgVar, with the upper
                    // bound excluded. _critDmg 2, _atk 30 and _dmgVar 5 give 55 to 64 before
                    // defence.
                    int _dmg = Random.Range((_critDmg * _atk) - _dmgVar, (_critDmg * _atk) + _dmgVar);

                    int Dmg = _dmg - _rexTarget.GetComponent<Player>()._def;

                    // Defence can soak the whole hit and leave 0; the camera shakes only on a crit
                    // that deals damage.
                    if (Dmg < 0) Dmg = 0;
                    else Player.instance._shakeCamera();

                    _rexTarget.GetComponent<Player>().DecreaseHealth(Dmg);
                    _dmgTextController.instance._dmgToAllyCrit(Dmg, _rexTarget.transform);
                    _dmgParticlesController.instance.Hit_02(_rexTarget.transform.position);

                    // Three independent rolls from 1 to 999. Effect 0 lands below 50 (49 in 999),
                    // and effects 2 and 3 each land below 10 (9 in 999), so one hit can apply
                    // several effects.
                    int _effect0Roll = Random.Range(1, 1000);

                    int _effect2Roll = Random.Range(1, 1000);
                    int _effect3Roll = Random.Range(1, 1000);

                    if (_effect0Roll < 50) _rexTarget.GetComponent<Player>()._passEffect(0);

                    if (_effect2Roll < 10) _rexTarget.GetComponent<Player>()._passEffect(2);

                    if (_effect3Roll < 10) _rexTarget.GetComponent<Player>()._passEffect(3);

                }
                else
                {
                    // Normal damage is _atk plus or minus _dmgVar: _atk 30 with _dmgVar 5 gives 25
                    // to 34 before defence.
                    int _dmg = Random.Range(_atk - _dmgVar, _atk + _dmgVar);

                    int Dmg = _dmg - _rexTarget.GetComponent<Player>()._def;

                    if (Dmg < 0) Dmg = 0;

                    _rexTarget.GetComponent<Player>().DecreaseHealth(Dmg);
                    _dmgTextController.instance._dmgToAlly(Dmg, _rexTarget.transform);
                    _dmgParticlesController.instance.Hit(_rexTarget.transform.position);

                    int _effect0Roll = Random.Range(1, 1000);

                    int _effect2Roll = Random.Range(1, 1000);
                    int _effect3Roll = Random.Range(1, 1000);

                    if (_effect0Roll < 50) _rexTarget.GetComponent<Player>()._passEffect(0);

                    if (_effect2Roll < 10) _rexTarget.GetComponent<Player>()._passEffect(2);

                    if (_effect3Roll < 10) _rexTarget.GetComponent<Player>()._passEffect(3);
                }
            }
        }
        else if (_rexTarget.GetComponent<AI>() != null) //hit animals blindly
        {
            // A target already at zero health sends this creature home through Reset, but the
            // swing below still resolves.
            if (_rexTarget.GetComponent<AI>()._currentUnitHealth <= 0)
            {
                Reset = true;
            }

            float _overallAccuracy = 0;

            // Zero evasion skips the division and uses _affinity * _acc directly.
            if (_rexTarget.GetComponent<AI>()._evs != 0)
                _overallAccuracy = (_affinity * _acc) / _rexTarget.GetComponent<AI>()._evs;
            else
                _overallAccuracy = _affinity * _acc;

            if (_overallAccuracy > 100) _overallAccuracy = 100;

            _overallAccuracy = 100;

            int Accurate = Random.Range(0, 100);

            if (Accurate <= _overallAccuracy)
            {
                int _critcheck = Random.Range(0, 100);

                if (_critcheck <= _critRate)
                {
                    int _dmg = Random.Range((_critDmg * _atk) - _dmgVar, (_critDmg * _atk) + _dmgVar);

                    int Dmg = _dmg - _rexTarget.GetComponent<AI>()._def;

                    if (Dmg < 0)
                        Dmg = 0;
                    else
                        Player.instance._shakeCamera();

                    _rexTarget.GetComponent<AI>().DecreaseHealth(Dmg);

                    // Checked after the damage, so the killing blow also sends this creature home.
                    if (_rexTarget.GetComponent<AI>()._currentUnitHealth <= 0)
                    {
                        Reset = true;
                    }

                    _dmgTextController.instance._dmgToAllyCrit(Dmg, _rexTarget.transform);
                    _dmgParticlesController.instance.Hit_02(_rexTarget.transform.position);

                    int _effect0Roll = Random.Range(1, 1000);

                    int _effect2Roll = Random.Range(1, 1000);
                    int _effect3Roll = Random.Range(1, 1000);

                    if (_effect0Roll < 50) _rexTarget.GetComponent<AI>()._passEffect(0);

                    if (_effect2Roll < 10) _rexTarget.GetComponent<AI>()._passEffect(2);

                    if (_effect3Roll < 10) _rexTarget.GetComponent<AI>()._passEffect(3);
                }
                else
                {
                    int _dmg = Random.Range(_atk - _dmgVar, _atk + _dmgVar);

                    int Dmg = _dmg - _rexTarget.GetComponent<AI>()._def;

                    if (Dmg < 0) Dmg = 0;

                    _rexTarget.GetComponent<AI>().DecreaseHealth(Dmg);

                    if (_rexTarget.GetComponent<AI>()._currentUnitHealth <= 0)
                    {
                        Reset = true;
                    }

                    _dmgTextController.instance._dmgToAlly(Dmg, _rexTarget.transform);
                    _dmgParticlesController.instance.Hit(_rexTarget.transform.position);

                    int _effect0Roll = Random.Range(1, 1000);

                    int _effect2Roll = Random.Range(1, 1000);
                    int _effect3Roll = Random.Range(1, 1000);

                    if (_effect0Roll < 50) _rexTarget.GetComponent<AI>()._passEffect(0);

                    if (_effect2Roll < 10) _rexTarget.GetComponent<AI>()._passEffect(2);

                    if (_effect3Roll < 10) _rexTarget.GetComponent<AI>()._passEffect(3);
                }
            }
        }
    }

    public void _genAttack()//called in animation event : end of an attack animation
    {

    }

    public void _applySkill()//called right after hit 01 timing
    {

    }

    /// <summary>
    /// Cancels a cast: it restores the saved animator speed and hides the cast bar. interrupted
    /// stays true until the next _reset or Calculate.
    /// </summary>
    public void interrupt()//called when an enemy intervenes in the animation cycle (hit or spell)
    {
        interrupted = true;
        _animator.SetFloat("_speed", _attackSpeedAnimSaved);
        _castTime = false;
        _skillBarObj.SetActive(false);
    }

    /// <summary>
    /// Ends an attack cycle. Clearing WaitCheck and setting _attackFree lets FixedUpdate chase or
    /// attack again on its next step.
    /// </summary>
    public void _reset()//called in the last animation frame
    {
        _animator.SetBool("Repeat", true);

        WaitCheck = false;
        _attackFree = true;

        _genAttack();

        interrupted = false;
    }

    public void _changeMovSpeed(float _change)
    {
        // Adds to the agent's current speed, so negative values slow it. FixedUpdate overwrites
        // the speed with _backSpeed or _movSpeed during and after a return home.
        _navAgent.speed += _change;
    }

    /// <summary>
    /// Builds every combat stat from the spawn table and _statFormula, then snapshots the base
    /// copies and fills health. It overwrites the current stats, so it belongs before any effect is
    /// applied.
    /// </summary>
    public void _calculateStats()
    {
        for (int i = 0; i < _spawningScript.instance._animals.Count; i++) //allies
        {
            // The first spawn entry whose _Name contains this object's _objectName wins, so a
            // short name can match a longer one. If none matches, the attribute fields keep the
            // values they had.
            if (_spawningScript.instance._animals[i]._Name.Contains(this.gameObject.GetComponent<ObjectScript>()._objectName)) //allies name match
            {
                _strength = _spawningScript.instance._animals[i]._baseStr;
                _quickness = _spawningScript.instance._animals[i]._baseQui;
                _vitality = _spawningScript.instance._animals[i]._baseVit;
                _toughness = _spawningScript.instance._animals[i]._baseTou;
                _reflexes = _spawningScript.instance._animals[i]._baseRefl;
                _rage = _spawningScript.instance._animals[i]._baseRag;
                _expertise = _spawningScript.instance._animals[i]._baseExper;
                break;
            }
        }

        // Each attribute gains one point per level: a base strength of 10 at level 5 becomes 15.
        _strength = _strength + _lv;
        _quickness = _quickness + _lv;
        _vitality = _vitality + _lv;
        _toughness = _toughness + _lv;
        _reflexes = _reflexes + _lv;
        _rage = _rage + _lv;
        _expertise = _expertise + _lv;

        // Each stat is a coefficient times its attribute plus a coefficient times level, truncated
        // by the int cast. _atkAtt 2, strength 15, _atkLv 1 and level 5 give 35.
        _atk = (int)((_statFormula.instance._atkAtt * _strength) + (_statFormula.instance._atkLv * _lv));
        _def = (int)((_statFormula.instance._defAtt * _toughness) + (_statFormula.instance._defLv * _lv));
        _atkSpd = (int)((_statFormula.instance._atkSpdAtt * _quickness) + (_statFormula.instance._atkSpdLv * _lv) + (_statFormula.instance._atkSpeedMod));
        _critRate = (int)((_statFormula.instance._critRateAtt * _rage) + (_statFormula.instance._critRateLv * _lv));
        _critDmg = (int)((_statFormula.instance._critDmgAtt * _rage) + (_statFormula.instance._critDmgLv * _lv));
        _maxHp = (int)((_statFormula.instance._maxHpAtt * _vitality) + (_statFormula.instance._maxHpLv * _lv));
        _evs = (int)((_statFormula.instance._evsAtt * _reflexes) + (_statFormula.instance._evsLv * _lv));
        _acc = (int)((_statFormula.instance._accAtt * _expertise) + (_statFormula.instance._accLv * _lv));
        // Move speed is the product of the two coefficients times level; no attribute is involved.
        _movSpd = (int)((_statFormula.instance._movSpdAtt * _statFormula.instance._movSpdLv) * _lv);
        _dmgVar = _statFormula.instance._dmgVar;

        _calculateAttackSpeed();

        // This snapshot is the base every effect percentage is taken from.
        _batk = _atk;
        _bdef = _def;
        _batkSpd = _atkSpd;
        _bcritRate = _critRate;
        _bcritDmg = _critDmg;
        _bmaxHp = _maxHp;
        _bevs = _evs;
        _bacc = _acc;
        _bmovSpd = _movSpd;

        _currentUnitHealth = _maxHp;
    }

    private void _calculateAttackSpeed()
    {
        // An _atkSpd of 10 gives an animator speed of 2.
        _atkSpeedAnim = _atkSpd / 5f;

        _animator.SetFloat("_speed", _atkSpeedAnim);
    }

    //------effect colors
    public void _setCursorsLEFT()
    {
        GameObject _cursor = _unitPanelTab.GetComponent<_hostileCursorScript>().GetPooledObjectLEFT();

        // The pool can return null when no cursor is free, and then no cursor is shown.
        if (_cursor != null)
        {
            _cursor.SetActive(true);
        }
    }

    public void _setCursorsRIGHT()
    {
        GameObject _cursor = _unitPanelTab.GetComponent<_hostileCursorScript>().GetPooledObjectRIGHT();

        if (_cursor != null)
        {
            _cursor.SetActive(true);
        }
    }

    public void _resetCursors()
    {
        _unitPanelTab.GetComponent<_hostileCursorScript>()._reset();
    }
    //------effect colors


    //------Life system
    public void DecreaseHealth(int dmg, int _cmbType)
    {
        // A hit on an idle creature makes the player its target and enables the component so
        // FixedUpdate runs again. This happens even for a negative dmg, which is ignored just
        // after.
        if(_rexTarget == null)
        {
            _rexTarget = Player.instance.gameObject;
            this.enabled = true;
        }

        if (dmg < 0) return;

        _currentUnitHealth -= dmg;
        _unitHealthText.text = _currentUnitHealth.ToString("0");
        // Health is a float, so the slider gets a fraction: 45 left of 150 gives 0.3.
        _unitHealthSlider.value = (_currentUnitHealth / _maxHp);

        // Starts the trailing-bar animation in FixedUpdate from the layer's current fill.
        _lerpNeeded = true;

        // Adds the damage to the tally for its combat code. Codes other than 10 to 17 and 20 are
        // not tallied, so they earn no weapon experience.
        if (_cmbType == 10)
        {
            _rawDmg += dmg;
        }
        else if (_cmbType == 11)
        {
            _choDmg += dmg;
        }
        else if(_cmbType == 12)
        {
            _knifeDmg += dmg;
        }
        else if (_cmbType == 13)
        {
            _axeDmg += dmg;
        }
        else if (_cmbType == 14)
        {
            _spearDmg += dmg;
        }
        else if (_cmbType == 15)
        {
            _clubDmg += dmg;
        }
        else if (_cmbType == 16)
        {
            _malletDmg += dmg;
        }
        else if (_cmbType == 17)
        {
            _bowDmg += dmg;
        }
        else if (_cmbType == 20)
        {
            _petDmg += dmg;
        }

        // Runs after the tally, so the killing blow counts toward experience. _inactive is set
        // first, so FixedUpdate stops driving the creature.
        if (_currentUnitHealth <= 0)
        {
            _inactive = true;
            _shutDown();

            // _shutDown has already zeroed health; here the trailing layer is emptied as well.
            _currentUnitHealth = 0;

            _lerpLayer.fillAmount = 0;
        }
    }

    public void IncreaseHealth(int heal)
    {
        // Heals and caps at _maxHp. The slider jumps up, and the trailing layer, left below it, is
        // hidden on the next step.
        _currentUnitHealth += heal;

        if (_currentUnitHealth > _maxHp)
            _currentUnitHealth = _maxHp;

        _unitHealthText.text = _currentUnitHealth.ToString("0");
        _unitHealthSlider.value = (_currentUnitHealth / _maxHp);

        _lerpNeeded = true;
    }
    //------Life system

    //------effects

    public void _stopCondition(string _type)
    {
        // Stops only the first running effect whose name contains _type.
        for (int i = 0; i < _currentstatus.Count; i++)
        {
            if (_currentstatus[i].Effect.Contains(_type))
            {
                _stopCoroutine(_currentstatus[i]._Routine, _currentstatus[i].Effect);
                break;
            }
        }
    }

    public void _stopCoroutine(Coroutine _routine, string _typeString)
    {
        // Ends an effect early with the same undo as the end of _applyEffect. That part of
        // _applyEffect never runs once its coroutine is stopped, so each effect is undone exactly
        // once either way.
        int effectID = 0;

        StopCoroutine(_routine);

        // Finds the effect definition by name substring. If none matches, effectID stays 0 and the
        // first definition is undone.
        for (int i = 0; i < _harperScript.instance._effects.Count; i++)
        {
            if (_harperScript.instance._effects[i]._effectName.Contains(_typeString))
            {
                effectID = i;
                break;
            }
        }

        RemoveColor(_harperScript.instance._effects[effectID]._effectName, _harperScript.instance._effects[effectID]._effectPriority, _harperScript.instance._effects[effectID]._effectColor);

        if (_harperScript.instance._effects[effectID]._attMP != 0)
        {
            // Uses the same formula as when the effect was applied, on the unchanged base stat, so
            // exactly the added amount is taken off: _batk 35 with _attMP 20 gives 7 both times.
            // Integer division truncates toward zero, so -20 gives -7.
            int value = (_batk * _harperScript.instance._effects[effectID]._attMP) / 100;

            _atk -= value;
        }

        if (_harperScript.instance._effects[effectID]._defMP != 0)
        {
            int value = (_bdef * _harperScript.instance._effects[effectID]._defMP) / 100;

            _def -= value;
        }

        if (_harperScript.instance._effects[effectID]._mhpMP != 0)
        {
            int value = (_bmaxHp * _harperScript.instance._effects[effectID]._mhpMP) / 100;

            _maxHp -= value;
        }

        if (_harperScript.instance._effects[effectID]._aspdMP != 0)
        {
            int value = (_batkSpd * _harperScript.instance._effects[effectID]._aspdMP) / 100;

            _atkSpd -= value;
        }

        if (_harperScript.instance._effects[effectID]._evaMP != 0)
        {
            int value = (_bevs * _harperScript.instance._effects[effectID]._evaMP) / 100;

            _evs -= value;
        }

        if (_harperScript.instance._effects[effectID]._criraMP != 0)
        {
            int value = (_bcritRate * _harperScript.instance._effects[effectID]._criraMP) / 100;

            _critRate -= value;
        }

        if (_harperScript.instance._effects[effectID]._cridmMP != 0)
        {
            int value = (_bcritDmg * _harperScript.instance._effects[effectID]._cridmMP) / 100;

            _critDmg -= value;
        }

        if (_harperScript.instance._effects[effectID]._accMP != 0)
        {
            int value = (_bacc * _harperScript.instance._effects[effectID]._accMP) / 100;

            _acc -= value;
        }

        if (_harperScript.instance._effects[effectID]._mspdMP != 0)
        {
            int value = (_bmovSpd * _harperScript.instance._effects[effectID]._mspdMP) / 100;

            _movSpd -= value;
        }

        // _effectType 0 counts toward the negative total; any other value counts toward the
        // positive one.
        if (_harperScript.instance._effects[effectID]._effectType == 0)
        {
            _negativeBonus -= _harperScript.instance._effects[effectID]._effectAmount * 10;
        }
        else
        {
            _positiveBonus -= _harperScript.instance._effects[effectID]._effectAmount * 10;
        }

        // Recounts the net effect first, then picks the bar colour from the entries that remain.
        CalculateEffects();
        CalculateColor();

        // Removes the effect's icon from the panel.
        _unitPanelTab.GetComponent<_effectsController>()._killEffect(_harperScript.instance._effects[effectID]._effectName);
    }

    public void _passEffect(int _type)
    {
        // _type indexes the effect definitions in _harperScript.
        bool _enabled = false;

        string _effectName = _harperScript.instance._effects[_type]._effectName;

        // An effect already running under the same name is stopped and undone first, so reapplying
        // restarts its duration instead of stacking.
        for (int j = 0; j < _currentstatus.Count; j++)
        {
            if (_currentstatus[j].Effect.Contains(_effectName))
            {
                _enabled = true;
                break;
            }
        }

        if (_enabled)
        {
            _stopCondition(_effectName);
            // Both branches record the handle in Coroutines, where _applyEffect expects to find it
            // at the index it read on start.
            Coroutine _rutina = StartCoroutine(_applyEffect(_type));
            Coroutines.Add(_rutina);
            _routine = _rutina;
        }
        else
        {
            Coroutine _rutina = StartCoroutine(_applyEffect(_type));
            Coroutines.Add(_rutina);
            _routine = _rutina;
        }
    }

    public void _setPuppetSpeed(float _movSpeed)
    {
        if (_playerPuppet)
        {
            this.gameObject.GetComponent<Player>()._setMovementSpeed(_movSpeed);
        }
        else
        {
            // GetComponent<_rex> returns the first _rex on this object, which is this one when
            // only one is attached.
            this.gameObject.GetComponent<_rex>()._changeMovSpeed(_movSpeed);
        }
    }

    public void _setBuff()//sets the icon display on unit panel
    {

    }

    public void _setDebuff()//sets the icon display on unit panel
    {

    }
    //------effects

    public IEnumerator _applyEffect(int _type)
    {
        int _index = Coroutines.Count;//where _passEffect keeps this coroutine once started

        // StartCoroutine runs this body up to the first yield before returning its handle, so the
        // Count read above is the index _passEffect is about to add it at. Waiting here lets that
        // Add happen before Coroutines[_index] is read.
        yield return new WaitForSeconds(0f);

        // Records the running effect with a copy of its definition's values. The name is what
        // RemoveColor and _stopCondition search for.
        _currentstatus.Add(new _currentStatus(Coroutines[_index],
            _harperScript.instance._effects[_type]._effectName, _harperScript.instance._effects[_type]._effectPriority, _harperScript.instance._effects[_type]._effectColor,
            _harperScript.instance._effects[_type]._attMP, _harperScript.instance._effects[_type]._defMP, _harperScript.instance._effects[_type]._mhpMP, _harperScript.instance._effects[_type]._aspdMP, _harperScript.instance._effects[_type]._evaMP, _harperScript.instance._effects[_type]._criraMP,
            _harperScript.instance._effects[_type]._cridmMP, _harperScript.instance._effects[_type]._accMP, _harperScript.instance._effects[_type]._mspdMP, _harperScript.instance._effects[_type]._genMP, _harperScript.instance._effects[_type]._stoMP,
            _harperScript.instance._effects[_type]._speMP, _harperScript.instance._effects[_type]._bowMP, _harperScript.instance._effects[_type]._kniMP, _harperScript.instance._effects[_type]._axeMP, _harperScript.instance._effects[_type]._cluMP,
            _harperScript.instance._effects[_type]._malMP, _harperScript.instance._effects[_type]._touM, _harperScript.instance._effects[_type]._strM,
            _harperScript.instance._effects[_type]._quiM, _harperScript.instance._effects[_type]._vitM, _harperScript.instance._effects[_type]._ragM, _harperScript.instance._effects[_type]._expM, _harperScript.instance._effects[_type]._refM,
            _harperScript.instance._effects[_type]._genM, _harperScript.instance._effects[_type]._stoM, _harperScript.instance._effects[_type]._speM, _harperScript.instance._effects[_type]._bowM, _harperScript.instance._effects[_type]._kniM,
            _harperScript.instance._effects[_type]._axeM, _harperScript.instance._effects[_type]._cluM, _harperScript.instance._effects[_type]._malM, _harperScript.instance._effects[_type]._fixHit, _harperScript.instance._effects[_type]._fixMiss,
            _harperScript.instance._effects[_type]._trueDmg, _harperScript.instance._effects[_type]._cantCrit,
            _harperScript.instance._effects[_type]._fixCrit, _harperScript.instance._effects[_type]._cantAttack, _harperScript.instance._effects[_type]._cantMove,
            _harperScript.instance._effects[_type]._cantUseSkills, _harperScript.instance._effects[_type]._selfDamage, _harperScript.instance._effects[_type]._appBleed, _harperScript.instance._effects[_type]._appPoison));

        // Takes a pooled icon from the panel's effects controller for this effect.
        GameObject obj = _unitPanelTab.GetComponent<_effectsController>().GetPooledObject();

        // Adds the effect's percentage of each base stat: _bdef 20 with _defMP -50 subtracts 10.
        if (_harperScript.instance._effects[_type]._attMP != 0)
        {
            int value = (_batk * _harperScript.instance._effects[_type]._attMP) / 100;

            _atk += value;
        }

        if (_harperScript.instance._effects[_type]._defMP != 0)
        {
            int value = (_bdef * _harperScript.instance._effects[_type]._defMP) / 100;

            _def += value;
        }

        if (_harperScript.instance._effects[_type]._mhpMP != 0)
        {
            int value = (_bmaxHp * _harperScript.instance._effects[_type]._mhpMP) / 100;

            _maxHp += value;
        }

        if (_harperScript.instance._effects[_type]._aspdMP != 0)
        {
            int value = (_batkSpd * _harperScript.instance._effects[_type]._aspdMP) / 100;

            _atkSpd += value;
        }

        if (_harperScript.instance._effects[_type]._evaMP != 0)
        {
            int value = (_bevs * _harperScript.instance._effects[_type]._evaMP) / 100;

            _evs += value;
        }

        if (_harperScript.instance._effects[_type]._criraMP != 0)
        {
            int value = (_bcritRate * _harperScript.instance._effects[_type]._criraMP) / 100;

            _critRate += value;
        }

        if (_harperScript.instance._effects[_type]._cridmMP != 0)
        {
            int value = (_bcritDmg * _harperScript.instance._effects[_type]._cridmMP) / 100;

            _critDmg += value;
        }

        if (_harperScript.instance._effects[_type]._accMP != 0)
        {
            int value = (_bacc * _harperScript.instance._effects[_type]._accMP) / 100;

            _acc += value;
        }

        if (_harperScript.instance._effects[_type]._mspdMP != 0)
        {
            int value = (_bmovSpd * _harperScript.instance._effects[_type]._mspdMP) / 100;

            _movSpd += value;
        }

        obj.transform.localScale = new Vector3(1, 1, 1);
        // The icon gets the duration and the effect name; its first Image takes the sprite and the
        // second takes the colour.
        obj.GetComponent<ConditionScript>().waitTime = _harperScript.instance._effects[_type]._effectDuration;
        obj.GetComponent<ConditionScript>()._effectID = _harperScript.instance._effects[_type]._effectName;

        Image[] Images = obj.GetComponentsInChildren<Image>();
        Images[0].sprite = _harperScript.instance._effects[_type]._effectSprite;
        Images[1].color = _harperScript.instance._effects[_type]._effectColor;

        if (_harperScript.instance._effects[_type]._effectType == 0)
        {
            _negativeBonus += _harperScript.instance._effects[_type]._effectAmount * 10;
        }
        else
        {
            _positiveBonus += _harperScript.instance._effects[_type]._effectAmount * 10;
        }

        obj.SetActive(true);

        // Recomputing cursors and colour after every change keeps the panel in step with the two
        // bonus totals.
        CalculateEffects();
        CalculateColor();

        // The undo below runs only if this coroutine is not stopped first; if it is,
        // _stopCoroutine performs the same undo.
        yield return new WaitForSeconds(_harperScript.instance._effects[_type]._effectDuration);

        // Drops this effect's entry before the colour is recalculated.
        RemoveColor(_harperScript.instance._effects[_type]._effectName, _harperScript.instance._effects[_type]._effectPriority, _harperScript.instance._effects[_type]._effectColor);

        if (_harperScript.instance._effects[_type]._attMP != 0)
        {
            int value = (_batk * _harperScript.instance._effects[_type]._attMP) / 100;

            _atk -= value;
        }

        if (_harperScript.instance._effects[_type]._defMP != 0)
        {
            int value = (_bdef * _harperScript.instance._effects[_type]._defMP) / 100;

            _def -= value;
        }

        if (_harperScript.instance._effects[_type]._mhpMP != 0)
        {
            int value = (_bmaxHp * _harperScript.instance._effects[_type]._mhpMP) / 100;

            _maxHp -= value;
        }

        if (_harperScript.instance._effects[_type]._aspdMP != 0)
        {
            int value = (_batkSpd * _harperScript.instance._effects[_type]._aspdMP) / 100;

            _atkSpd -= value;
        }

        if (_harperScript.instance._effects[_type]._evaMP != 0)
        {
            int value = (_bevs * _harperScript.instance._effects[_type]._evaMP) / 100;

            _evs -= value;
        }

        if (_harperScript.instance._effects[_type]._criraMP != 0)
        {
            int value = (_bcritRate * _harperScript.instance._effects[_type]._criraMP) / 100;

            _critRate -= value;
        }

        if (_harperScript.instance._effects[_type]._cridmMP != 0)
        {
            int value = (_bcritDmg * _harperScript.instance._effects[_type]._cridmMP) / 100;

            _critDmg -= value;
        }

        if (_harperScript.instance._effects[_type]._accMP != 0)
        {
            int value = (_bacc * _harperScript.instance._effects[_type]._accMP) / 100;

            _acc -= value;
        }

        if (_harperScript.instance._effects[_type]._mspdMP != 0)
        {
            int value = (_bmovSpd * _harperScript.instance._effects[_type]._mspdMP) / 100;

            _movSpd -= value;
        }

        if (_harperScript.instance._effects[_type]._effectType == 0)
        {
            _negativeBonus -= _harperScript.instance._effects[_type]._effectAmount * 10;
        }
        else
        {
            _positiveBonus -= _harperScript.instance._effects[_type]._effectAmount * 10;
        }

        CalculateEffects();
        CalculateColor();
    }

    /// <summary>
    /// Removes the first status entry whose name contains _string and returns; the match uses the
    /// name only.
    /// </summary>
    public void RemoveColor(string _string, int _priority, Color _color)
    {
        for (int i = 0; i < _currentstatus.Count; i++)
        {
            if (_currentstatus[i].Effect.Contains(_string))
            {
                _currentstatus.Remove(_currentstatus[i]);
                return;
            }
        }
    }

    /// <summary>
    /// Colours the health fill by the highest-priority active effect. With none left, it restores
    /// _fillColor and clears both bonus totals.
    /// </summary>
    public void CalculateColor()
    {
        int _lastEffect = _currentstatus.Count - 1;

        if (_currentstatus.Count <= 0)
        {
            _sliderFill.color = _fillColor;
            _positiveBonus = 0;
            _negativeBonus = 0;
            CalculateEffects();
        }
        else
        {
            if (_currentstatus.Count > 1)
            {
                int _temp = 0;

                for (int i = 0; i < _currentstatus.Count; i++)
                {
                    // The strict comparison keeps the earliest entry on ties: priorities 2, 5, 5
                    // pick index 1.
                    if (i != 0 && _currentstatus[i].Priority > _currentstatus[_temp].Priority)
                    {
                        _temp = i;
                    }
                }

                _sliderFill.color = _currentstatus[_temp].EffectColour;
            }
            else
            {
                _sliderFill.color = _currentstatus[_lastEffect].EffectColour;
            }
        }
    }

    /// <summary>
    /// Turns the two bonus totals into a per-step health change and a matching count of cursors,
    /// shown on the right for a net positive and on the left for a net negative.
    /// </summary>
    public void CalculateEffects()
    {
        _resetCursors();

        if (_positiveBonus > _negativeBonus)
        {
            _underEffects = true;

            // Positive 30 and negative 10 give an _effectsAmount of 2 and 20 right cursors.
            float _temp = _positiveBonus - _negativeBonus;

            _temp /= 10;

            _effectsAmount = _temp;

            _temp *= 10;

            for (float i = 0; i < _temp; i += 1)
            {
                _setCursorsRIGHT();
            }
        }

        if (_positiveBonus < _negativeBonus)
        {
            _underEffects = true;

            // Negative 30 and positive 10 give an _effectsAmount of -2 and 20 left cursors. The
            // sign is reversed back before the loop so the count is positive.
            float _temp = _negativeBonus - _positiveBonus;

            _temp *= -1;

            _temp /= 10;

            _effectsAmount = _temp;

            _temp *= 10;

            _temp *= -1;

            for (float i = 0; i < _temp; i += 1)
            {
                _setCursorsLEFT();
            }
        }

        // With equal totals, including both zero, the per-step effect stops. _effectsAmount keeps
        // its last value but is no longer applied.
        if (_positiveBonus == _negativeBonus)
        {
            _underEffects = false;
            _resetCursors();
        }
    }
    //------effects

    public void _sendCombatExp()
    {
        // Pays out experience on death. Each weapon tally becomes a percentage of base max health,
        // truncated: 45 damage against 150 gives 30. The amount is written to Experience just
        // before the AddExperience call with the same code as the tally, so each such pair of
        // lines stays together.
        Debug.Log("_sendCombatExp");

        // Tallies at zero are skipped, and pet damage (code 20) is not converted here.
        if (_rawDmg > 0)
        {
            int _damage = (int)(_rawDmg * 100 / _bmaxHp);

            PlayerStats.instance.Experience = _damage;

            PlayerStats.instance.AddExperience(10);
        }

        if (_choDmg > 0)
        {
            int _damage = (int)(_choDmg * 100 / _bmaxHp);

            PlayerStats.instance.Experience = _damage;

            PlayerStats.instance.AddExperience(11);
        }

        if (_knifeDmg > 0)
        {
            int _damage = (int)(_knifeDmg * 100 / _bmaxHp);

            PlayerStats.instance.Experience = _damage;

            PlayerStats.instance.AddExperience(12);
        }

        if (_axeDmg > 0)
        {
            int _damage = (int)(_axeDmg * 100 / _bmaxHp);

            PlayerStats.instance.Experience = _damage;

            PlayerStats.instance.AddExperience(13);
        }

        if (_spearDmg > 0)
        {
            int _damage = (int)(_spearDmg * 100 / _bmaxHp);

            PlayerStats.instance.Experience = _damage;

            PlayerStats.instance.AddExperience(14);
        }

        if (_clubDmg > 0)
        {
            int _damage = (int)(_clubDmg * 100 / _bmaxHp);

            PlayerStats.instance.Experience = _damage;

            PlayerStats.instance.AddExperience(15);
        }

        if (_malletDmg > 0)
        {
            int _damage = (int)(_malletDmg * 100 / _bmaxHp);

            PlayerStats.instance.Experience = _damage;

            PlayerStats.instance.AddExperience(16);
        }

        if (_bowDmg > 0)
        {
            int _damage = (int)(_bowDmg * 100 / _bmaxHp);

            PlayerStats.instance.Experience = _damage;

            PlayerStats.instance.AddExperience(17);
        }

        // The creature's own _experience is paid in full under code 19, and the level for that
        // code then becomes the player's _lv.
        PlayerStats.instance.Experience = _experience;

        PlayerStats.instance.AddExperience(19);

        Player.instance._lv = PlayerStats.instance.CurrentLevelsI[19];

        // The pet gets the same _experience only when it exists, is active, has an AI component
        // and has its ready flag set.
        if(Player.instance._pet != null)
            if(Player.instance._pet.activeSelf)
                if(Player.instance._pet.GetComponent<AI>() != null)
                    if(Player.instance._pet.GetComponent<AI>()._readyToGetExp)
                    {
                        PlayerStats.instance.Experience = _experience;
                        PlayerStats.instance.AddExperiencePet();
                    }

        // Sends the updated totals for codes 10 to 17, with this object's name, through the
        // manager, then copies the same totals into its _ctgdata entries.
        GameSparksManager.instance._sendCombatExp(
            (int)PlayerStats.instance.CurrentExperiences[10], (int)PlayerStats.instance.CurrentExperiences[11], (int)PlayerStats.instance.CurrentExperiences[12], (int)PlayerStats.instance.CurrentExperiences[13], (int)PlayerStats.instance.CurrentExperiences[14],
            (int)PlayerStats.instance.CurrentExperiences[15], (int)PlayerStats.instance.CurrentExperiences[16], (int)PlayerStats.instance.CurrentExperiences[17], this.gameObject.name);

        GameSparksManager.instance._ctgdata[10]._skillExp = (int)PlayerStats.instance.CurrentExperiences[10];
        GameSparksManager.instance._ctgdata[11]._skillExp = (int)PlayerStats.instance.CurrentExperiences[11];
        GameSparksManager.instance._ctgdata[12]._skillExp = (int)PlayerStats.instance.CurrentExperiences[12];
        GameSparksManager.instance._ctgdata[13]._skillExp = (int)PlayerStats.instance.CurrentExperiences[13];
        GameSparksManager.instance._ctgdata[14]._skillExp = (int)PlayerStats.instance.CurrentExperiences[14];
        GameSparksManager.instance._ctgdata[15]._skillExp = (int)PlayerStats.instance.CurrentExperiences[15];
        GameSparksManager.instance._ctgdata[16]._skillExp = (int)PlayerStats.instance.CurrentExperiences[16];
        GameSparksManager.instance._ctgdata[17]._skillExp = (int)PlayerStats.instance.CurrentExperiences[17];
    }

    public void Calculate()//called in the last animation frame
    {
        // Works the same as _reset: it ends the attack cycle and hands control back to the chase
        // in FixedUpdate.
        _animator.SetBool("Repeat", true);

        WaitCheck = false;
        _attackFree = true;

        _genAttack();

        interrupted = false;
    }

    public void _step()//called in animation event
    {

    }

    public void _openDeathPanel()//called in the last animation frame
    {

    }

    /// <summary>
    /// One running effect: its coroutine handle, name, priority and colour, plus copies of the
    /// definition's modifier values at the time it started.
    /// </summary>
    [System.Serializable]
    public class _currentStatus
    {
        /// <summary>
        /// Handle that _stopCondition passes to StopCoroutine.
        /// </summary>
        public Coroutine _Routine;
        public string Effect;
        public int Priority;
        public Color EffectColour;
        /////////////////////////////////////////////////////////////////////
        public int _attMP;
        public int _defMP;
        public int _mhpMP;
        public int _aspdMP;
        public int _evaMP;
        public int _criraMP;
        public int _cridmMP;
        public int _accMP;
        public int _mspdMP;
        public int _genMP;
        public int _stoMP;
        public int _speMP;
        public int _bowMP;
        public int _kniMP;
        public int _axeMP;
        public int _cluMP;
        public int _malMP;

        public int _touM;
        public int _strM;
        public int _quiM;
        public int _vitM;
        public int _ragM;
        public int _expM;
        public int _refM;
        public int _genM;
        public int _stoM;
        public int _speM;
        public int _bowM;
        public int _kniM;
        public int _axeM;
        public int _cluM;
        public int _malM;

        public int _fixHit;
        public int _fixMiss;
        public int _trueDmg;
        public int _cantCrit;
        public int _fixCrit;
        public int _cantAttack;
        public int _cantMove;
        public int _cantUseSkills;

        public int _selfDamage;

        public int _appBleed;
        public int _appPoison;

        public _currentStatus(Coroutine _routine, string effect, int priority, Color effectColour,
                                int _attmp, int _defmp, int _mhpmp, int _aspdmp, int _evamp, int _criramp, int _cridmmp, int _accmp,
                                int _mspdmp, int _genmp, int _stomp, int _spemp, int _bowmp, int _knimp, int _axemp, int _clump, int _malmp, int _toum, int _strm,
                                int _quim, int _vitm, int _ragm, int _expm, int _refm, int _genm, int _stom, int _spem, int _bowm, int _knim, int _axem, int _clum, int _malm,
                                int _fixhit, int _fixmiss, int _truedmg, int _cantcrit, int _fixcrit, int _cantattack, int _cantmove, int _cantuseskills, int _selfdamage, int _appbleed, int _apppoison)
        {
            Effect = effect;
            Priority = priority;
            EffectColour = effectColour;

            _Routine = _routine;

            _attMP = _attmp;
            _defMP = _defmp;
            _mhpMP = _mhpmp;
            _aspdMP = _aspdmp;
            _evaMP = _evamp;
            _criraMP = _criramp;
            _cridmMP = _cridmmp;
            _accMP = _accmp;
            _mspdMP = _mspdmp;
            _genMP = _genmp;
            _stoMP = _stomp;
            _speMP = _spemp;
            _bowMP = _bowmp;
            _kniMP = _knimp;
            _axeMP = _axemp;
            _cluMP = _clump;
            _malMP = _malmp;

            _touM = _toum;
            _strM = _strm;
            _quiM = _quim;
            _vitM = _vitm;
            _ragM = _ragm;
            _expM = _expm;
            _refM = _refm;
            _genM = _genm;
            _stoM = _stom;
            _speM = _spem;
            _bowM = _bowm;
            _kniM = _knim;
            _axeM = _axem;
            _cluM = _clum;
            _malM = _malm;

            _fixHit = _fixhit;
            _fixMiss = _fixmiss;
            _trueDmg = _truedmg;
            _cantCrit = _cantcrit;
            _fixCrit = _fixcrit;
            _cantAttack = _cantattack;
            _cantMove = _cantmove;
            _cantUseSkills = _cantuseskills;

            _selfDamage = _selfdamage;

            _appBleed = _appbleed;
            _appPoison = _apppoison;
        }
    }
}
