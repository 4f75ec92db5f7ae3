/*
 * Controls a companion creature that follows the tagged Player on a NavMesh, chases and strikes an
 * attack target, and keeps its own stats, health bar and timed status effects. _start01 shows the
 * current tier's models, scales the body, caches components and calls _set to bind the pet UI and
 * compute stats. FixedUpdate then runs following, chasing, health over time and the bar's trailing
 * layer. HIT deals each blow and _reset clears the latch for the next one. _passEffect starts an
 * _applyEffect coroutine that shifts stats by percentages of the base values for a duration and
 * feeds the bonus totals that CalculateEffects turns into per-step healing or damage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;




/// <summary>
/// Most methods read Player, _navAgent, _animator and the UI references, so they rely on _start01
/// having run first.
/// </summary>
public class AI : MonoBehaviour
{
    /// <summary>
    /// Map marker child that ChangeParentScale keeps at its world size when the body is rescaled.
    /// </summary>
    public GameObject _mapIcon;
    public GameObject _selection;

    /// <summary>
    /// Enemy currently being chased. HIT and _reset read its _rex component, and _attack fills it
    /// from the player's target when it is empty.
    /// </summary>
    public GameObject _attackTarget;

    /// <summary>
    /// Refers to whichever AI instance ran Awake last.
    /// </summary>
    public static AI instance;

    /// <summary>
    /// Tier index into _tierScript._Animals that chooses which models are shown and the body size.
    /// _refreshTierSize raises it to 1 at level 29 and to 2 at level 69.
    /// </summary>
    public int _status;

    public GameObject Player;
    public Animator _animator;
    public NavMeshAgent _navAgent;
    /// <summary>
    /// Distance from the player inside which the pet stops moving. Beyond it the NavMeshAgent is
    /// re-enabled and sent toward the player.
    /// </summary>
    public float _followDistance;

    public bool _follow;
    /// <summary>
    /// While true, FixedUpdate follows the player. _attack, _stop and _shutDown clear it, and
    /// _start01 and _considerPath set it.
    /// </summary>
    public bool _followMe;



    /// <summary>
    /// Animator speed and agent speed that _considerPath restores when following resumes.
    /// </summary>
    public float _animSpeed;
    public float _movementSpeed;

    /// <summary>
    /// Set when a follow sample is taken and cleared one second later by _calculateTarget, so the
    /// player's distance and position are re-read about once a second rather than every physics
    /// step.
    /// </summary>
    public bool _consideration;
    public bool _lockConsider;
    /// <summary>
    /// Last sampled player position, used as the NavMesh destination while following.
    /// </summary>
    public Vector3 _targetLocation;
    public float distancePlayer;
    /// <summary>
    /// Set by _preparePet.
    /// </summary>
    public bool _readyToGetExp;

    //======
    //[STATS]

    public int _lv;

    /// <summary>
    /// Attributes: the base values come from the spawning list in _calculateStats, and each one
    /// gains _lv on top.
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
    /// Derived combat values. Effects add and later remove percentages of the matching _b values on
    /// these.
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

    //BASE STATS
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
    /// Animator speed derived from _atkSpd in _calculateAttackSpeed.
    /// </summary>
    private float _atkSpeedAnim;

    /// <summary>
    /// Spread applied on each hit: rolls run from the base damage minus this up to just below the
    /// base plus this.
    /// </summary>
    private int _dmgVar;
    /// <summary>
    /// Flags read by HIT. _notAvoidable forces an aim of 100, _trueDamage skips the target's
    /// defence, _critFix makes the crit roll 0, _critLock blocks crits and _missFix turns every
    /// swing into a miss. interrupted makes HIT return before any of these are checked.
    /// </summary>
    public bool _notAvoidable;
    public bool _trueDamage;
    public bool _critFix;
    public bool _critLock;
    public bool _missFix;
    public bool interrupted;

    public bool _cantSpcAttack;
    public bool _cantMove;
    public bool _cantAttack;

    public bool _specialAttack;

    /// <summary>
    /// Chooses between the Player and _rex components in _setPuppetSpeed.
    /// </summary>
    private bool _playerPuppet;


    public Text _unitHealthText;
    /// <summary>
    /// Health is kept as a float. Divided by the int _maxHp it gives the slider's 0..1 fill, so 50
    /// of 200 gives 0.25.
    /// </summary>
    public float _currentUnitHealth;
    public Slider _unitHealthSlider;
    public Image _sliderFill;
    public Color _fillColor;

    /// <summary>
    /// Running totals of effect strength. Each active effect adds its _effectAmount times 10 to one
    /// of them, and CalculateEffects compares the two.
    /// </summary>
    public float _positiveBonus;
    public float _negativeBonus;

    /// <summary>
    /// Active effects, one entry per running _applyEffect coroutine. The entries are used to match
    /// effects by name, colour the bar and stop effects early.
    /// </summary>
    public List<_currentStatus> _currentstatus = new List<_currentStatus>();


    /// <summary>
    /// Effect index that HIT passes to the target on a special attack.
    /// </summary>
    int _mySkill;

    /// <summary>
    /// Set by CalculateEffects. While it is on, FixedUpdate adds _effectsAmount to health every
    /// physics step; a positive value heals and a negative one hurts.
    /// </summary>
    public bool _underEffects;
    public float _effectsAmount;

    public GameObject _unitPanelTab;


    /// <summary>
    /// Secondary fill image that trails the slider. It is set to the old slider value before a
    /// change and then eased toward the new one while _lerpNeeded is true.
    /// </summary>
    public Image _lerpLayer;
    public float _lerpSpeed;
    public bool _lerpNeeded;



    /// <summary>
    /// Handle of the most recent effect coroutine started by _passEffect.
    /// </summary>
    Coroutine _routine;
    public List<GameObject> Data = new List<GameObject>();
    /// <summary>
    /// Every effect coroutine started by _passEffect, in start order. Entries are only ever
    /// appended, so _applyEffect can find its own handle by the index it reads first.
    /// </summary>
    public List<Coroutine> Coroutines = new List<Coroutine>();

    public Image _skillBar;
    public Image _skillImage;
    public GameObject _skillBarObj;
    public bool _castTime;

    /// <summary>
    /// Animator speed that interrupt restores.
    /// </summary>
    public float _attackSpeedAnimSaved;

    public List<GameObject> _mySkills = new List<GameObject>();

    /// <summary>
    /// Latch for the attack cycle. False lets FixedUpdate chase the target; true holds the pet
    /// still in its attack. It is set on reaching range and cleared by _attack and _reset.
    /// </summary>
    public bool WaitCheck;
    /// <summary>
    /// Range at which chasing stops and the attack animation starts.
    /// </summary>
    public float _attackDistance;

    public bool _death;

    /// <summary>
    /// While this is true and a target exists, FixedUpdate runs the chase-and-attack branch.
    /// </summary>
    public bool _attackEnemy;


    /// <summary>
    /// Set by _recall. While it is set, enemies entering the trigger are not pointed at the pet.
    /// Reaching follow distance while following clears it and calls _preparePet.
    /// </summary>
    public bool _summon;
    public float waitTime = 5.0f;

    /// <summary>
    /// Cleared on entering attack range and set again by _reset.
    /// </summary>
    public bool _attackFree = true;

    /// <summary>
    /// Detaches the map icon before rescaling and reattaches it afterwards. Assigning
    /// Transform.parent keeps the child's world transform, so the icon keeps its world size while
    /// the body changes size.
    /// </summary>
    void ChangeParentScale(Vector3 scale)
    {
        _mapIcon.transform.parent = null;
        gameObject.transform.localScale = scale;
        _mapIcon.transform.parent = gameObject.transform;
    }
    private void Awake()
    {
        // Each Awake overwrites the static, so with several pets it refers to the last one.
        instance = this;
    }
    //=================================
    public void _set()
    {
        // Binds the shared pet panel, slider, texts and fill image from _petScript, then computes
        // stats and starts the pet at full health.
        _unitPanelTab = GUI_MANAGER.instance._petTab;
        _unitPanelTab.SetActive(true);
        _unitHealthSlider = _petScript.instance._hpSlider;

        _unitHealthText = _petScript.instance._healthText;

        _lerpLayer = _petScript.instance._lerpLayer;


        _sliderFill = _petScript.instance._fillHp;

        // Taken before any effect recolours the fill. CalculateColor restores it once
        // _currentstatus is empty.
        _fillColor = _sliderFill.color;
        _calculateStats();

        _currentUnitHealth = _maxHp;
    }
    void Start()
    {


    }

    public void _start01()
    {
        // Turns on every model of the current tier, so _status must be a valid index into
        // _tierScript._Animals.
        for (int i = 0; i < gameObject.GetComponent<_tierScript>()._Animals[_status]._model.Length; i++)
        {
            gameObject.GetComponent<_tierScript>()._Animals[_status]._model[i].SetActive(true);
        }
        // Uniform scale taken from the tier's size; a size of 1.5 gives (1.5, 1.5, 1.5).
        Vector3 scale1 = new Vector3(gameObject.GetComponent<_tierScript>()._Animals[_status]._size, gameObject.GetComponent<_tierScript>()._Animals[_status]._size, gameObject.GetComponent<_tierScript>()._Animals[_status]._size);
        ChangeParentScale(scale1);
        // Needs an object tagged Player in the scene. FixedUpdate and _attack read it every time
        // they run.
        Player = GameObject.FindGameObjectWithTag("Player").gameObject;
        _navAgent = GetComponent<NavMeshAgent>();
        // Starting walk speed, used until _considerPath replaces it with _movementSpeed.
        _navAgent.speed = 3;
        _followMe = true;
        _animator = GetComponent<Animator>();

        // Must come after the _animator assignment, because _calculateStats writes the animator's
        // speed parameter.
        _set();

        _calculateStats();
    }
    void FixedUpdate()
    {



        if (_followMe)
        {
            // Samples the player's distance and position once. _calculateTarget clears
            // _consideration a second later, so the sample is refreshed roughly every second while
            // following.
            if (!_consideration) { StartCoroutine("_calculateTarget"); distancePlayer = Vector3.Distance(Player.transform.position, gameObject.transform.position); _targetLocation = Player.transform.position; _consideration = true; }


            // Compares against the sampled distance, not the live one, so the pet can keep moving
            // for up to a second after crossing the threshold.
            if (distancePlayer < _followDistance)
            {
                // The first arrival next to the player after a recall calls _preparePet and clears
                // the flag, so this runs once per recall.
                if (_summon)
                {
                    _summon = false;
                    _preparePet();
                }
                // Disabling the agent stops its pathing. It is re-enabled as soon as the sampled
                // distance exceeds _followDistance again.
                _navAgent.enabled = false;
                _animator.SetBool("_moving", false);

            }
            else
            {
                _navAgent.enabled = true;
                _animator.SetBool("_moving", true);
                _navAgent.SetDestination(_targetLocation);
            }


        }
        // Runs alongside following only if both flags are set. _attack clears _followMe, so
        // normally only this branch moves the pet.
        if (_attackEnemy && _attackTarget != null)
        {
            float _distanceToAttackTarget = Vector3.Distance(_attackTarget.transform.position, gameObject.transform.position);


            // Re-targets every step so the path keeps tracking a moving enemy until the attack
            // starts.
            if (!WaitCheck)
            {
                _navAgent.enabled = true;
                _navAgent.SetDestination(_attackTarget.transform.position);
                _animator.SetBool("_moving", true);
                _animator.SetBool("_attack", false);
            }

            // On reaching range, WaitCheck stops further chasing. Only _reset or _attack clears
            // it, and that lets the next cycle chase again.
            if (_distanceToAttackTarget < _attackDistance && !WaitCheck)
            {
                _attackFree = false;
                _navAgent.enabled = false;
                WaitCheck = true;

                // Faces the target, then zeroes the pitch so the pet turns only around the
                // vertical axis.
                transform.LookAt(_attackTarget.transform.localPosition);
                Quaternion currentRotation = transform.rotation;
                currentRotation.eulerAngles = new Vector3(0, currentRotation.eulerAngles.y, currentRotation.eulerAngles.z);
                transform.rotation = currentRotation;


                _animator.SetBool("_attack", true);
                _animator.SetBool("_moving", false);
            }

        }


        if (_underEffects)
        {
            // Healing step: adds _effectsAmount every physics step and caps health at _maxHp,
            // after first setting the trailing layer to the old slider value. At 90 of 100 with
            // +2, health goes 92, 94 and so on up to 100.
            if (_effectsAmount > 0 && _currentUnitHealth <= _maxHp) { _currentUnitHealth = _currentUnitHealth + _effectsAmount; if (_currentUnitHealth > _maxHp) { _currentUnitHealth = _maxHp; } _unitHealthText.text = _currentUnitHealth.ToString("0"); _lerpLayer.fillAmount = _unitHealthSlider.value; _unitHealthSlider.value = _currentUnitHealth / _maxHp; }
            // Damage step: subtracts every physics step while health is above 0. Reaching 0 calls
            // DecreaseHealth(0), which runs the shutdown and clamps health at 0.
            if (_effectsAmount < 0 && _currentUnitHealth > 0) { _currentUnitHealth = _currentUnitHealth + _effectsAmount; _unitHealthText.text = _currentUnitHealth.ToString("0");  _lerpLayer.fillAmount = _unitHealthSlider.value; _unitHealthSlider.value = _currentUnitHealth / _maxHp; if (_currentUnitHealth <= 0) { DecreaseHealth(0); } }
            // With no lerp pending, the trailing layer snaps to the slider so the two move
            // together.
            if (!_lerpNeeded) { _lerpLayer.fillAmount = _unitHealthSlider.value; }

        }
        if (_lerpNeeded)
        {
            _lerpLayer.enabled = true;
            // Eases the trailing layer a fixed fraction _lerpSpeed toward the slider each step;
            // 0.8 toward 0.5 at 0.1 gives 0.77. It hides once it is less than 0.001 above the
            // slider, which happens at once when healing has raised the slider above it.
            _lerpLayer.fillAmount = Mathf.Lerp(_lerpLayer.fillAmount, _unitHealthSlider.value, _lerpSpeed);
            if (_lerpLayer.fillAmount < _unitHealthSlider.value + 0.001f) { _lerpNeeded = false; _lerpLayer.enabled = false; }

        }

    }

    private void OnTriggerEnter(Collider other)
    {
        // An Enemy touching the trigger is woken and, if it had no target, aimed at the pet.
        // Enemies without _rex or marked inactive are skipped, and nothing happens while _summon
        // is set.
        if (other.tag == "Enemy" && !_summon)
        {
            if (other.GetComponent<_rex>() != null)
            {
                if (!other.GetComponent<_rex>()._inactive)
                {
                    if (other.GetComponent<_rex>()._rexTarget == null)
                    {
                        other.GetComponent<_rex>()._rexTarget = gameObject;
                    }
                    other.GetComponent<_rex>()._attackFree = true;
                    other.GetComponent<_rex>().enabled = true;
                }

            }

        }
    }

    public void _preparePet()
    {
        // Calls _setPet on the Player component, so the Player object must carry that component.
        Player.GetComponent<Player>()._setPet();
        _readyToGetExp = true;
    }

    public void _followClick()
    {
        // A dead pet ignores the command.
        if (_currentUnitHealth <= 0) { return; }

        // Acts only when the pet is not already following. It drops the attack, stops the agent
        // and waits one second in _considerPath before following resumes.
        if (!_followMe)
        {
            _attackEnemy = false;
            _animator.SetBool("_attack", false);
            _animator.SetBool("_moving", false);
            _navAgent.enabled = false;
            StartCoroutine("_considerPath");
        }
    }

    

    public IEnumerator _considerPath()
    {

        // During this one-second pause _followMe and _attackEnemy are both false, so FixedUpdate
        // neither follows nor attacks.
        yield return new WaitForSeconds(1f);
        {
            _animator.SetFloat("_speed", _animSpeed);
            _navAgent.speed = _movementSpeed;
            _followMe = true;

            // Plays idle from normalized time 1.
            _animator.Play("_idle", 0, 1f);
        }
    }

    public IEnumerator _calculateTarget()
    {

        // Clears the sampling flag after a second so FixedUpdate takes a fresh sample of the
        // player's position.
        yield return new WaitForSeconds(1f);
        {
            _consideration = false;

        }
    }

    public void _summonPet()
    {
        // Summoning reuses the follow command, so it does nothing for a dead pet or for one that
        // is already following.
        _followClick();
        
    }

    public void _recallPet()
    {
    }

    public void _attack()
    {
        // Resets to idle before the target checks, so even a call that finds no target cuts the
        // current animation.
        _animator.Play("_idle", 0, 1f);

        // Falls back to the player's target. If neither exists, the call ends with only the idle
        // reset done.
        if (_attackTarget == null)
        {
            if (Player.GetComponent<Player>()._attackTarget != null)
            {
                _attackTarget = Player.GetComponent<Player>()._attackTarget;

            }
            else { return; }


        }

        // A dead pet keeps the target but does not start attacking.
        if (_currentUnitHealth <= 0) { return; }
        // Clearing WaitCheck and switching from following to attacking lets FixedUpdate start the
        // chase on the next step.
        WaitCheck = false;
        _followMe = false;
        _attackEnemy = true;



    }

    public void _stop()
    {

        // Halts both movement modes, clears the animator flags, cancels a pending follow resume
        // and disables the agent. The attack target is kept.
        _followMe = false;
        _attackEnemy = false;
        _animator.SetBool("Repeat", true);
        _animator.SetBool("_moving", false);
        _animator.SetBool("_attack", false);
        // The string overload of StopCoroutine stops only coroutines started by name, which is how
        // _followClick starts _considerPath.
        StopCoroutine("_considerPath");
        _navAgent.enabled = false;
        _animator.Play("_idle", 0, 1f);


    }

    public void _recall(Vector3 _destination)
    {
        // A dead pet is hidden at once and the summon button is re-enabled.
        if(_currentUnitHealth <= 0)
        { gameObject.SetActive(false);
            _petScript.instance._summonBtn.GetComponent<Image>().color = Color.white;
            _petScript.instance._summonBtn.GetComponent<Button>().enabled = true;

            return; 
        }
        // Otherwise the pet runs at speed 7 toward the given point, is marked _summon, and is
        // hidden three seconds later by _hidePet whether or not it has arrived.
        _navAgent.speed = 7f;
        _summon = true;
        // _stop disables the agent, so it is re-enabled right after so it can accept the
        // destination.
        _stop();
        _navAgent.enabled = true;
        _navAgent.SetDestination(_destination);
        _animator.SetBool("_moving", true);
        StartCoroutine("_hidePet");
    }

    private IEnumerator _hidePet()
    {
        // Fixed three-second delay. Deactivating the object also stops every coroutine on it,
        // including running effect timers.
        yield return new WaitForSeconds(3.0f);
        gameObject.SetActive(false);
        _petScript.instance._summonBtn.GetComponent<Image>().color = Color.white;
        _petScript.instance._summonBtn.GetComponent<Button>().enabled = true;
        
    }


    public void _reset()
    {
        // Ends one attack cycle. It does nothing without a target or with a target lacking _rex.
        // Against an inactive enemy the pet goes idle; otherwise WaitCheck is cleared so
        // FixedUpdate chases and swings again.
        if (_attackTarget != null)
        {
            if (_attackTarget.GetComponent<_rex>() != null)
            {
                if (_attackTarget.GetComponent<_rex>()._inactive)
                {
                    _animator.SetBool("Repeat", true);
                    WaitCheck = false;
                    _attackFree = true;

                    _animator.SetBool("_attack", false);
                    _animator.SetBool("_moving", false);
                }
                else
                {
                    _animator.SetBool("Repeat", true);
                    WaitCheck = false;
                    _attackFree = true;
                    _genAttack();
                    // Clears an interrupt so the next HIT deals damage.
                    interrupted = false;
                }
            }
        }



    }

    public void HIT()
    {


        // A target without _rex, or one already at zero health, stops the pet instead of taking
        // damage.
        if (_attackTarget.GetComponent<_rex>() == null)
        {
            _stop();
            return;
        }
        if (_attackTarget.GetComponent<_rex>()._currentUnitHealth <= 0) { _stop(); return; }
        // An interrupted swing deals nothing, and the interrupt stays set until _reset clears it.
        if (interrupted) { return; }


        // Marks the enemy as aggravated even when this swing later misses.
        _attackTarget.GetComponent<_rex>()._isAggravated = true;

        // Picks one of three attack animations, 0 to 2, for the next swing.
        int _attackRandom = UnityEngine.Random.Range(0, 3);
        _animator.SetInteger("_attackType", _attackRandom);




        // A forced miss only shows miss text. No aim roll, damage, effects or special-attack
        // handling follow.
        if (_missFix)
        {
            _dmgTextController.instance._missToEnemy(_attackTarget.transform); return;
        }


        int aim;
        if (!_notAvoidable)
        {

            // Hit chance from integer maths, capped at 100. Affinity 2, accuracy 90 and target
            // evasion 3 give 60.
            aim = _affinity * _acc / _attackTarget.GetComponent<_rex>()._evs;
            if (aim > 100) { aim = 100; }
        }
        else
        {
            aim = 100;
        }




        // Range(0, 100) on ints returns 0 to 99, and the swing hits when the roll is at most aim.
        // Aim 60 hits on 61 of 100 rolls, and aim 100 always hits.
        int rnd_Aim_Value = UnityEngine.Random.Range(0, 100);



        if (rnd_Aim_Value <= aim)
        {
            int rnd_Crit_Value;
            // _critFix makes the roll 0, so the swing crits whenever _critRate is at least 0 and
            // _critLock is off.
            if (!_critFix)
            {
                rnd_Crit_Value = UnityEngine.Random.Range(0, 100);


            }
            else
            {
                rnd_Crit_Value = 0;
            }
            if (rnd_Crit_Value <= _critRate && !_critLock)
            {

                // The int overload of Range excludes the upper bound. A crit multiplier of 2,
                // attack 30 and spread 5 give 55 to 64.
                int damage1 = UnityEngine.Random.Range((_critDmg * _atk) - _dmgVar, _critDmg * _atk + _dmgVar);




                // True damage ignores the target's defence and is only floored at 0.
                if (_trueDamage)
                {
                    if (damage1 < 0)
                    {
                        damage1 = 0;
                    }
                    _attackTarget.GetComponent<_rex>().DecreaseHealth(damage1, 20);
                    _dmgTextController.instance._dmgToEnemyCrit(damage1, _attackTarget.transform);

                    // Each Range(1, 1000) gives 1 to 999. Effect 0 lands on 49 of 999 rolls, and
                    // effects 2 and 3 on 9 of 999 each; the three rolls are independent.
                    int _effect0Roll = UnityEngine.Random.Range(1, 1000);
                    int _effect2Roll = UnityEngine.Random.Range(1, 1000);
                    int _effect3Roll = UnityEngine.Random.Range(1, 1000);

                    if (_effect0Roll < 50)
                    {
                        _attackTarget.GetComponent<_rex>()._passEffect(0);
                    }
                    if (_effect2Roll < 10)
                    {
                        _attackTarget.GetComponent<_rex>()._passEffect(2);
                    }
                    if (_effect3Roll < 10)
                    {
                        _attackTarget.GetComponent<_rex>()._passEffect(3);
                    }
                    // A target brought to zero health stops the pet.
                    if (_attackTarget.GetComponent<_rex>()._currentUnitHealth <= 0)
                    {
                        _stop();
                    }
                }
                else
                {
                    // Normal crits subtract the target's defence, floored at 0, so 60 against
                    // defence 25 deals 35.
                    int damage2 = damage1 - _attackTarget.GetComponent<_rex>()._def;
                    if (damage2 < 0)
                    {
                        damage2 = 0;
                    }
                    _attackTarget.GetComponent<_rex>().DecreaseHealth(damage2, 20);
                    _dmgTextController.instance._dmgToEnemyCrit(damage2, _attackTarget.transform);
                    int _effect0Roll = UnityEngine.Random.Range(1, 1000);
                    int _effect2Roll = UnityEngine.Random.Range(1, 1000);
                    int _effect3Roll = UnityEngine.Random.Range(1, 1000);

                    if (_effect0Roll < 50)
                    {
                        _attackTarget.GetComponent<_rex>()._passEffect(0);
                    }
                    if (_effect2Roll < 10)
                    {
                        _attackTarget.GetComponent<_rex>()._passEffect(2);
                    }
                    if (_effect3Roll < 10)
                    {
                        _attackTarget.GetComponent<_rex>()._passEffect(3);
                    }
                    if (_attackTarget.GetComponent<_rex>()._currentUnitHealth <= 0)
                    {
                        _stop();
                    }
                }

                // Crits show the Hit_02 particle; non-crits show Hit.
                _dmgParticlesController.instance.Hit_02(_attackTarget.transform.position);
            }
            else
            {

                // Non-crit damage before defence: attack 30 and spread 5 give 25 to 34.
                int damage1 = UnityEngine.Random.Range(_atk - _dmgVar, _atk + _dmgVar);
                if (_trueDamage)
                {
                    int damage2 = damage1;
                    if (damage2 < 0)
                    {
                        damage2 = 0;
                    }
                    _attackTarget.GetComponent<_rex>().DecreaseHealth(damage2, 20);
                    _dmgTextController.instance._dmgToEnemy(damage2, _attackTarget.transform);

                    int _effect0Roll = UnityEngine.Random.Range(1, 1000);
                    int _effect2Roll = UnityEngine.Random.Range(1, 1000);
                    int _effect3Roll = UnityEngine.Random.Range(1, 1000);

                    if (_effect0Roll < 50)
                    {
                        _attackTarget.GetComponent<_rex>()._passEffect(0);
                    }
                    if (_effect2Roll < 10)
                    {
                        _attackTarget.GetComponent<_rex>()._passEffect(2);
                    }
                    if (_effect3Roll < 10)
                    {
                        _attackTarget.GetComponent<_rex>()._passEffect(3);
                    }
                    if (_attackTarget.GetComponent<_rex>()._currentUnitHealth <= 0)
                    {
                        _stop();
                    }

                }
                else
                {
                    // Same defence subtraction and effect rolls as the crit branch, shown with the
                    // plain damage text.
                    int damage2 = damage1 - _attackTarget.GetComponent<_rex>()._def;
                    if (damage2 < 0)
                    {
                        damage2 = 0;
                    }
                    _attackTarget.GetComponent<_rex>().DecreaseHealth(damage2, 20);
                    _dmgTextController.instance._dmgToEnemy(damage2, _attackTarget.transform);
                    int _effect0Roll = UnityEngine.Random.Range(1, 1000);
                    int _effect2Roll = UnityEngine.Random.Range(1, 1000);
                    int _effect3Roll = UnityEngine.Random.Range(1, 1000);

                    if (_effect0Roll < 50)
                    {
                        _attackTarget.GetComponent<_rex>()._passEffect(0);
                    }
                    if (_effect2Roll < 10)
                    {
                        _attackTarget.GetComponent<_rex>()._passEffect(2);
                    }
                    if (_effect3Roll < 10)
                    {
                        _attackTarget.GetComponent<_rex>()._passEffect(3);
                    }
                    if (_attackTarget.GetComponent<_rex>()._currentUnitHealth <= 0)
                    {
                        _stop();
                    }

                }

                _dmgParticlesController.instance.Hit(_attackTarget.transform.position);



            }
            // A special attack applies the stored effect index to the target only on a hit, then
            // ends the cast and hides the skill bar.
            if (_specialAttack)
            {
                _attackTarget.GetComponent<_rex>()._passEffect(_mySkill);
                _specialAttack = false;

                _castTime = false;
                _skillBarObj.SetActive(false);
            }

        }
        else
        {


        }
    }



    public void _genAttack()
    {



    }


    public void interrupt()
    {
        // Makes the next HIT return early, restores the saved animator speed and cancels any cast
        // shown on the skill bar.
        interrupted = true;
        _animator.SetFloat("_speed", _attackSpeedAnimSaved);
        _castTime = false;
        _skillBarObj.SetActive(false);
    }



    public void _applySkill()
    {

    }


    //======================================================================
    //[MOVEMENTSPEED]
    //======================================================================
    public void _changeMovSpeed(float _change)
    {
        // Adds to the agent's current speed, so repeated calls build up and a negative value slows
        // the pet.
        _navAgent.speed += _change;
    }



    //======================
    //[STATS CALCULATION]

    public void _calculateStats()
    {
        // Takes attributes from the first spawn entry whose name contains this object's name. If
        // none matches, the previous attribute values are kept and _lv is added to them again.
        for (int i = 0; i < _spawningScript.instance._animals.Count; i++)
        {
            if (_spawningScript.instance._animals[i]._Name.Contains(gameObject.name))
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
        // Every attribute gains one point per level, so base strength 8 at level 5 becomes 13.
        _strength = _strength + _lv;
        _quickness = _quickness + _lv;
        _vitality = _vitality + _lv;
        _toughness = _toughness + _lv;
        _reflexes = _reflexes + _lv;
        _rage = _rage + _lv;
        _expertise = _expertise + _lv;
        // Each derived stat is a per-attribute weight times the attribute plus a per-level weight
        // times the level, truncated to int. Weights 2 and 1 with strength 13 at level 5 give
        // attack 31.
        _atk = (int)((_statFormula.instance._atkAtt * _strength) + (_statFormula.instance._atkLv * _lv));
        _def = (int)((_statFormula.instance._defAtt * _toughness) + (_statFormula.instance._defLv * _lv));
        _atkSpd = (int)((_statFormula.instance._atkSpdAtt * _quickness) + (_statFormula.instance._atkSpdLv * _lv) + _statFormula.instance._atkSpeedMod);
        _critRate = (int)((_statFormula.instance._critRateAtt * _rage) + (_statFormula.instance._critRateLv * _lv));
        _critDmg = (int)((_statFormula.instance._critDmgAtt * _rage) + (_statFormula.instance._critDmgLv * _lv));
        _maxHp = (int)((_statFormula.instance._maxHpAtt * _vitality) + (_statFormula.instance._maxHpLv * _lv));
        _evs = (int)((_statFormula.instance._evsAtt * _reflexes) + (_statFormula.instance._evsLv * _lv));
        _acc = (int)((_statFormula.instance._accAtt * _expertise) + (_statFormula.instance._accLv * _lv));
        // Movement speed multiplies both weights by the level and uses no attribute.
        _movSpd = (int)((_statFormula.instance._movSpdAtt * _statFormula.instance._movSpdLv) * _lv);
        _dmgVar = _statFormula.instance._dmgVar;


        // Needs _animator assigned, because it writes the animator's speed parameter.
        _calculateAttackSpeed();



        // Base copies taken after the recompute. Every effect percentage in _applyEffect and
        // _stopCoroutine comes from these, so a later subtraction removes the same amount that was
        // added, as long as _calculateStats has not rerun in between.
        _batk = _atk;
        _bdef = _def;
        _batkSpd = _atkSpd;
        _bcritRate = _critRate;
        _bcritDmg = _critDmg;
        _bmaxHp = _maxHp;
        _bevs = _evs;
        _bacc = _acc;
        _bmovSpd = _movSpd;





        // Recomputing stats always refills health to the new maximum.
        _currentUnitHealth = _maxHp;
    }
    private void _calculateAttackSpeed()
    {
        // Animator playback speed is a fifth of attack speed, so 10 gives 2.
        _atkSpeedAnim = _atkSpd / 5f;
        _animator.SetFloat("_speed", _atkSpeedAnim);
    }
    public void _setCursorsLEFT()
    {
        // Takes one inactive cursor from the panel's pool, if there is one, and shows it.
        // CalculateEffects calls this once per point of bonus.
        GameObject pooledObject = _unitPanelTab.GetComponent<_hostileCursorScript>().GetPooledObjectLEFT();
        if (pooledObject != null)
        {
            pooledObject.SetActive(true);
        }

    }
    public void _setCursorsRIGHT()
    {
        GameObject pooledObject = _unitPanelTab.GetComponent<_hostileCursorScript>().GetPooledObjectRIGHT();
        if (pooledObject != null)
        {
            pooledObject.SetActive(true);
        }
    }
    public void _resetCursors()
    {
        _unitPanelTab.GetComponent<_hostileCursorScript>()._reset();
    }

    //======================================================================
    //[HEALTHPOINT]
    //======================================================================
    public void DecreaseHealth(int dmg)
    {
        // Negative damage is ignored. Zero still refreshes the UI and saves, and it runs the
        // shutdown when health is already at or below 0.
        if (dmg < 0) { return; }
        _currentUnitHealth -= dmg;
        // Mirrors health to _petScript, its bars and the item in equipment slot 14, so the stored
        // value follows the live one.
        _petScript.instance._currentHp = _currentUnitHealth;
        _petScript.instance._hpSlider.value = _currentUnitHealth/_maxHp;
        _petScript.instance._hpBarPanel.fillAmount = _currentUnitHealth / _maxHp;
        _equipmentScript.Instance._equipmentSlots[14].GetComponent<_uniqueItem>()._currentHp = (int)_currentUnitHealth;
        _unitHealthText.text = _currentUnitHealth.ToString("0");


        // Replaces the plain number written just above with the "HP current / max" form.
        _unitHealthText.text = "HP " + _currentUnitHealth.ToString("0") + " / " + _maxHp.ToString("0");
        _unitHealthSlider.value = _currentUnitHealth / _maxHp;

        // Starts the trailing layer easing toward the new slider value from wherever it last
        // stood.
        _lerpNeeded = true;
        // At zero or below, the pet shuts down and both health and the trailing layer are clamped
        // to 0.
        if (_currentUnitHealth <= 0.0f)
        {
            _shutDown();
            _currentUnitHealth = 0.0f;
            _lerpLayer.fillAmount = 0.0f;
        }


        // Both inventories are saved on every call.
        _equipmentScript.Instance.SaveInventory();
        Inventory_Script.Instance.SaveInventory();

    }

    public void _shutDown()
    {
        // Stops following, disables the agent, clears the attack and moving flags, sets Death and
        // shrinks the box collider to a unit cube. Health is forced to 0 first so the text shows
        // it.
        _animator.SetBool("Repeat", true);
        _currentUnitHealth = 0.0f;

        _unitHealthText.text = _currentUnitHealth.ToString("0");

        _unitHealthText.text = "HP "+_currentUnitHealth.ToString("0")+" / "+_maxHp.ToString("0");

        _navAgent.enabled = false;
        _followMe = false;
        _animator.SetBool("_attack", false);
        _animator.SetBool("_moving", false);
        _animator.SetBool("Death", true);
        GetComponent<BoxCollider>().size = new Vector3(1, 1, 1);
    }
    public void IncreaseHealth(int heal)
    {
        // Healing is capped at _maxHp, so 95 of 100 healed by 20 gives 100.
        _currentUnitHealth += heal;
        if (_currentUnitHealth > _maxHp)
        {
            _currentUnitHealth = _maxHp;

        }
        _unitHealthText.text = _currentUnitHealth.ToString("0");
        _unitHealthText.text = "HP " + _currentUnitHealth.ToString("0") + " / " + _maxHp.ToString("0");
        _unitHealthSlider.value = _currentUnitHealth / _maxHp;
        _lerpNeeded = true;
        // Unlike damage, healing saves only the equipment inventory and also updates the _panelHp
        // text.
        _equipmentScript.Instance._equipmentSlots[14].GetComponent<_uniqueItem>()._currentHp = (int)_currentUnitHealth;

        _equipmentScript.Instance.SaveInventory();
        _petScript.instance._panelHp.text = "HP " + _currentUnitHealth.ToString("0") + " / " + _maxHp.ToString("0");
    }









    //=========================================================================
    // [CONDITIONS]
    //========================================================================




    public void _stopCondition(string _type)
    {
        // Stops only the first active effect whose name contains _type; matching is by substring.
        for (int i = 0; i < _currentstatus.Count; i++)
        {
            if (_currentstatus[i].Effect.Contains(_type))
            {
                _stopCoroutine(_currentstatus[i]._Routine, _currentstatus[i].Effect);
                break;
            }
        }
    }



    /// <summary>
    /// Stops the coroutine before its own end-of-duration code can run, then reverses the same stat
    /// changes here. It looks up the effect's data by name and refreshes the bonuses, the colour
    /// and the panel icon.
    /// </summary>
    public void _stopCoroutine(Coroutine _routine, string _typeString)
    {
        // Stays 0 if no effect name matches, and then effect 0's data is used.
        int dataSlot = 0;
        StopCoroutine(_routine);
        for (int i = 0; i < _harperScript.instance._effects.Count; i++)
        {
            if (_harperScript.instance._effects[i]._effectName.Contains(_typeString))
            {
                dataSlot = i;
                break;
            }
        }



        // Drops the first matching entry from _currentstatus before the colours are recalculated.
        RemoveColor(_harperScript.instance._effects[dataSlot]._effectName, _harperScript.instance._effects[dataSlot]._effectPriority, _harperScript.instance._effects[dataSlot]._effectColor);
        if (_harperScript.instance._effects[dataSlot]._attMP != 0)
        {
            // Subtracts the same percentage of the base that _applyEffect added; base attack 40 at
            // 25 percent removes 10.
            int _att = (_batk * _harperScript.instance._effects[dataSlot]._attMP) / 100;
            _atk = _atk - _att;
        }
        if (_harperScript.instance._effects[dataSlot]._defMP != 0)
        {
            int _df = (_bdef * _harperScript.instance._effects[dataSlot]._defMP) / 100;
            _def = _def - _df;
        }
        if (_harperScript.instance._effects[dataSlot]._mhpMP != 0)
        {
            int _hp = (_bmaxHp * _harperScript.instance._effects[dataSlot]._mhpMP) / 100;
            _maxHp = _maxHp - _hp;
        }
        if (_harperScript.instance._effects[dataSlot]._aspdMP != 0)
        {
            int _aspd = (_batkSpd * _harperScript.instance._effects[dataSlot]._aspdMP) / 100;
            _atkSpd = _atkSpd - _aspd;
        }
        if (_harperScript.instance._effects[dataSlot]._evaMP != 0)
        {
            int _eva = (_bevs * _harperScript.instance._effects[dataSlot]._evaMP) / 100;
            _evs = _evs - _eva;
        }
        if (_harperScript.instance._effects[dataSlot]._criraMP != 0)
        {
            int _crR = (_bcritRate * _harperScript.instance._effects[dataSlot]._criraMP) / 100;
            _critRate = _critRate - _crR;
        }
        if (_harperScript.instance._effects[dataSlot]._cridmMP != 0)
        {
            int _crD = (_bcritDmg * _harperScript.instance._effects[dataSlot]._cridmMP) / 100;
            _critDmg = _critDmg - _crD;
        }
        if (_harperScript.instance._effects[dataSlot]._accMP != 0)
        {
            int _AccMP = (_bacc * _harperScript.instance._effects[dataSlot]._accMP) / 100;
            _acc = _acc - _AccMP;
        }
        if (_harperScript.instance._effects[dataSlot]._mspdMP != 0)
        {
            int _msp = (_bmovSpd * _harperScript.instance._effects[dataSlot]._mspdMP) / 100;
            _movSpd = _movSpd - _msp;
        }




        // Type 0 counts as negative and any other type as positive, matching how _applyEffect
        // added it.
        if (_harperScript.instance._effects[dataSlot]._effectType == 0)
        {
            _negativeBonus = _negativeBonus - (_harperScript.instance._effects[dataSlot]._effectAmount * 10);
        }
        else
        {
            _positiveBonus = _positiveBonus - (_harperScript.instance._effects[dataSlot]._effectAmount * 10);
        }




        CalculateEffects();
        CalculateColor();



        // Removes the effect's icon from the panel by name.
        _unitPanelTab.GetComponent<_effectsController>()._killEffect(_harperScript.instance._effects[dataSlot]._effectName);


    }




    //=========================[Effect Control]====================


    public void _passEffect(int _type)
    {
        // Reapplying an effect that is already active stops the running one and reverts its
        // changes first. The same effect therefore refreshes its duration instead of stacking.
        bool _repeat = false;


        string _string = _harperScript.instance._effects[_type]._effectName;

        for (int i = 0; i < _currentstatus.Count; i++)
        {
            if (_currentstatus[i].Effect.Contains(_string))
            {
                _repeat = true;
                break;
            }
        }
        if (_repeat)
        {
            _stopCondition(_string);
            // StartCoroutine runs _applyEffect up to its first yield before returning, so the
            // handle is appended at the very index that coroutine has already recorded.
            var _effected = StartCoroutine(_applyEffect(_type));
            Coroutines.Add(_effected);
            _routine = _effected;

        }
        else
        {
            var _effected = StartCoroutine(_applyEffect(_type));
            Coroutines.Add(_effected);
            _routine = _effected;
        }
    }





    public void _setPuppetSpeed(float _movSpeed)
    {
        // Uses the Player component when _playerPuppet is set, otherwise the _rex component on
        // this same object.
        if (_playerPuppet) { gameObject.GetComponent<Player>()._setMovementSpeed(_movSpeed); }
        else
        {
            gameObject.GetComponent<_rex>()._changeMovSpeed(_movSpeed);
        }
    }
    public void _setBuff()
    {


    }
    public void _setDebuff()
    {

    }



    public IEnumerator _applyEffect(int _type)
    {
        int _index = Coroutines.Count; // where _passEffect keeps this coroutine once started
        // The zero-second wait resumes on a later frame, after _passEffect has appended the
        // handle, so Coroutines[_index] exists when it is read.
        yield return new WaitForSeconds(0f);


        // Records a snapshot of the effect's data together with its coroutine handle. RemoveColor,
        // _stopCondition and CalculateColor all work from these entries.
        _currentstatus.Add(new _currentStatus(Coroutines[_index],
            _harperScript.instance._effects[_type]._effectName,
            _harperScript.instance._effects[_type]._effectPriority,
            _harperScript.instance._effects[_type]._effectColor,
            _harperScript.instance._effects[_type]._attMP,
            _harperScript.instance._effects[_type]._defMP,
            _harperScript.instance._effects[_type]._mhpMP,
            _harperScript.instance._effects[_type]._aspdMP,
            _harperScript.instance._effects[_type]._evaMP,
            _harperScript.instance._effects[_type]._criraMP,
            _harperScript.instance._effects[_type]._cridmMP,
            _harperScript.instance._effects[_type]._accMP,
            _harperScript.instance._effects[_type]._mspdMP,
            _harperScript.instance._effects[_type]._genMP,
            _harperScript.instance._effects[_type]._stoMP,
            _harperScript.instance._effects[_type]._speMP,
            _harperScript.instance._effects[_type]._bowMP,
            _harperScript.instance._effects[_type]._kniMP,
            _harperScript.instance._effects[_type]._axeMP,
            _harperScript.instance._effects[_type]._cluMP,
            _harperScript.instance._effects[_type]._malMP,

            _harperScript.instance._effects[_type]._touM,
            _harperScript.instance._effects[_type]._strM,
            _harperScript.instance._effects[_type]._quiM,
            _harperScript.instance._effects[_type]._vitM,
            _harperScript.instance._effects[_type]._ragM,
            _harperScript.instance._effects[_type]._expM,
            _harperScript.instance._effects[_type]._refM,
            _harperScript.instance._effects[_type]._genM,
            _harperScript.instance._effects[_type]._stoM,
            _harperScript.instance._effects[_type]._speM,
            _harperScript.instance._effects[_type]._bowM,
            _harperScript.instance._effects[_type]._kniM,
            _harperScript.instance._effects[_type]._axeM,
            _harperScript.instance._effects[_type]._cluM,
            _harperScript.instance._effects[_type]._malM,

            _harperScript.instance._effects[_type]._fixHit,
            _harperScript.instance._effects[_type]._fixMiss,
            _harperScript.instance._effects[_type]._trueDmg,
            _harperScript.instance._effects[_type]._cantCrit,
            _harperScript.instance._effects[_type]._fixCrit,
            _harperScript.instance._effects[_type]._cantAttack,
            _harperScript.instance._effects[_type]._cantMove,
            _harperScript.instance._effects[_type]._cantUseSkills,
            _harperScript.instance._effects[_type]._selfDamage,
            _harperScript.instance._effects[_type]._appBleed,
            _harperScript.instance._effects[_type]._appPoison));



        // The pool must return an object, because its scale, timer and images are set below.
        GameObject pooledObject = _unitPanelTab.GetComponent<_effectsController>().GetPooledObject();



        if (_harperScript.instance._effects[_type]._attMP != 0)
        {
            // Adds a percentage of the base value, truncated toward zero. Base attack 40 at 25
            // gives +10, and at -25 gives -10.
            int _att = (_batk * _harperScript.instance._effects[_type]._attMP) / 100;
            _atk = _atk + _att;
        }
        if (_harperScript.instance._effects[_type]._defMP != 0)
        {
            int _df = (_bdef * _harperScript.instance._effects[_type]._defMP) / 100;
            _def = _def + _df;
        }
        if (_harperScript.instance._effects[_type]._mhpMP != 0)
        {
            int _hp = (_bmaxHp * _harperScript.instance._effects[_type]._mhpMP) / 100;
            _maxHp = _maxHp + _hp;
        }
        if (_harperScript.instance._effects[_type]._aspdMP != 0)
        {
            int _aspd = (_batkSpd * _harperScript.instance._effects[_type]._aspdMP) / 100;
            _atkSpd = _atkSpd + _aspd;
        }
        if (_harperScript.instance._effects[_type]._evaMP != 0)
        {
            int _eva = (_bevs * _harperScript.instance._effects[_type]._evaMP) / 100;
            _evs = _evs + _eva;
        }
        if (_harperScript.instance._effects[_type]._criraMP != 0)
        {
            int _crR = (_bcritRate * _harperScript.instance._effects[_type]._criraMP) / 100;
            _critRate = _critRate + _crR;
        }
        if (_harperScript.instance._effects[_type]._cridmMP != 0)
        {
            int _crD = (_bcritDmg * _harperScript.instance._effects[_type]._cridmMP) / 100;
            _critDmg = _critDmg + _crD;
        }
        if (_harperScript.instance._effects[_type]._accMP != 0)
        {
            int _AccMP = (_bacc * _harperScript.instance._effects[_type]._accMP) / 100;
            _acc = _acc + _AccMP;
        }
        if (_harperScript.instance._effects[_type]._mspdMP != 0)
        {
            int _msp = (_bmovSpd * _harperScript.instance._effects[_type]._mspdMP) / 100;
            _movSpd = _movSpd + _msp;
        }







        pooledObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        // The icon gets the effect's duration and name so the panel can time it and _killEffect
        // can find it.
        pooledObject.GetComponent<ConditionScript>().waitTime = _harperScript.instance._effects[_type]._effectDuration;
        pooledObject.GetComponent<ConditionScript>()._effectID = _harperScript.instance._effects[_type]._effectName;

        // Images come in GetComponentsInChildren order: the first gets the effect sprite and the
        // second its colour. The icon therefore needs at least two Image components.
        Image[] Images = pooledObject.GetComponentsInChildren<Image>();

        Images[0].sprite = _harperScript.instance._effects[_type]._effectSprite;
        Images[1].color = _harperScript.instance._effects[_type]._effectColor;


        // Type 0 adds to the negative total and any other type to the positive one, weighted by
        // ten, so an amount of 2 adds 20.
        if (_harperScript.instance._effects[_type]._effectType == 0)
        {
            _negativeBonus = _negativeBonus + (_harperScript.instance._effects[_type]._effectAmount * 10);
        }
        else
        {
            _positiveBonus = _positiveBonus + (_harperScript.instance._effects[_type]._effectAmount * 10);
        }



        pooledObject.SetActive(true);

        // Recalculates the per-step health change and the cursors, then takes the bar colour from
        // the highest-priority active effect.
        CalculateEffects();
        CalculateColor();
        // Waits out the duration. If _stopCoroutine stops the coroutine here, the code below never
        // runs and that method reverses the changes instead.
        yield return new WaitForSeconds(_harperScript.instance._effects[_type]._effectDuration);



        // Removes the first entry with a matching name, then reverses each stat change using the
        // same base-percentage maths.
        RemoveColor(_harperScript.instance._effects[_type]._effectName, _harperScript.instance._effects[_type]._effectPriority, _harperScript.instance._effects[_type]._effectColor);
        if (_harperScript.instance._effects[_type]._attMP != 0)
        {
            int _att = (_batk * _harperScript.instance._effects[_type]._attMP) / 100;
            _atk = _atk - _att;
        }
        if (_harperScript.instance._effects[_type]._defMP != 0)
        {
            int _df = (_bdef * _harperScript.instance._effects[_type]._defMP) / 100;
            _def = _def - _df;
        }
        if (_harperScript.instance._effects[_type]._mhpMP != 0)
        {
            int _hp = (_bmaxHp * _harperScript.instance._effects[_type]._mhpMP) / 100;
            _maxHp = _maxHp - _hp;
        }
        if (_harperScript.instance._effects[_type]._aspdMP != 0)
        {
            int _aspd = (_batkSpd * _harperScript.instance._effects[_type]._aspdMP) / 100;
            _atkSpd = _atkSpd - _aspd;
        }
        if (_harperScript.instance._effects[_type]._evaMP != 0)
        {
            int _eva = (_bevs * _harperScript.instance._effects[_type]._evaMP) / 100;
            _evs = _evs - _eva;
        }
        if (_harperScript.instance._effects[_type]._criraMP != 0)
        {
            int _crR = (_bcritRate * _harperScript.instance._effects[_type]._criraMP) / 100;
            _critRate = _critRate - _crR;
        }
        if (_harperScript.instance._effects[_type]._cridmMP != 0)
        {
            int _crD = (_bcritDmg * _harperScript.instance._effects[_type]._cridmMP) / 100;
            _critDmg = _critDmg - _crD;
        }
        if (_harperScript.instance._effects[_type]._accMP != 0)
        {
            int _AccMP = (_bacc * _harperScript.instance._effects[_type]._accMP) / 100;
            _acc = _acc - _AccMP;
        }
        if (_harperScript.instance._effects[_type]._mspdMP != 0)
        {
            int _msp = (_bmovSpd * _harperScript.instance._effects[_type]._mspdMP) / 100;
            _movSpd = _movSpd - _msp;
        }


        // Takes back the same bonus weight that was added at the start.
        if (_harperScript.instance._effects[_type]._effectType == 0)
        {
            _negativeBonus = _negativeBonus - (_harperScript.instance._effects[_type]._effectAmount * 10);
        }
        else
        {
            _positiveBonus = _positiveBonus - (_harperScript.instance._effects[_type]._effectAmount * 10);
        }

        CalculateEffects();
        CalculateColor();
    }


    public void RemoveColor(string _string, int _priority, Color _color)
    {
        // Removes only the first entry whose name contains _string.
        for (int i = 0; i < _currentstatus.Count; i++)
        {
            if (_currentstatus[i].Effect.Contains(_string))
            {
                _currentstatus.Remove(_currentstatus[i]); return;
            }
        }
    }
    public void CalculateColor()
    {
        // Index of the last entry, used only when exactly one effect is active.
        int colorTotal = _currentstatus.Count - 1;


        // With no active effects, the bar returns to its original colour and both bonus totals are
        // zeroed, which ends any health change over time.
        if (_currentstatus.Count <= 0)
        {
            _sliderFill.color = _fillColor;
            _positiveBonus = 0;
            _negativeBonus = 0;
            CalculateEffects();
        }
        else if (_currentstatus.Count > 1)
        {
            // Keeps the first entry with the highest Priority, and a tie keeps the earlier one.
            // Priorities 2, 5, 5 pick the second entry.
            int _myColors = 0;
            for (int i = 0; i < _currentstatus.Count; i++)
            {
                if (i != 0 && _currentstatus[i].Priority > _currentstatus[_myColors].Priority)
                {
                    _myColors = i;
                }
            }
            _sliderFill.color = _currentstatus[_myColors].EffectColour;
        }
        else
        {
            _sliderFill.color = _currentstatus[colorTotal].EffectColour;
        }
    }



    public void CalculateEffects()
    {
        // Clears the cursors first so the number shown matches the current difference.
        _resetCursors();
        // Net positive: totals of 30 and 10 give a per-step change of +2 and twenty right cursors.
        if (_positiveBonus > _negativeBonus)
        {
            _underEffects = true;
            float _value = _positiveBonus - _negativeBonus;
            _value = _value / 10;
            _effectsAmount = _value;
            _value = _value * 10;
            for (int i = 0; i < _value; i++)
            {
                _setCursorsRIGHT();
            }


        }
        // Net negative: totals of 0 and 20 give a per-step change of -2 and twenty left cursors.
        if (_positiveBonus < _negativeBonus)
        {

            _underEffects = true;
            float _value = _negativeBonus - _positiveBonus;
            _value = _value * (-1);
            _value = _value / 10;
            _effectsAmount = _value;
            _value = _value * 10;
            _value = _value * (-1);
            for (int i = 0; i < _value; i++)
            {
                _setCursorsLEFT();
            }
        }
        // Equal totals switch the health change off.
        if (_positiveBonus == _negativeBonus)
        {
            _underEffects = false;
            _resetCursors();
        }
    }


    public void _deathPlay()
    {

        // Sets the same death animation flags and collider size as _shutDown, without stopping
        // movement or touching health.
        _animator.SetBool("_attack", false);
        _animator.SetBool("_moving", false);
        _animator.SetBool("Death", true);
        GetComponent<BoxCollider>().size = new Vector3(1, 1, 1);
    }



    /// <summary>
    /// Snapshot of one active effect: its coroutine handle, name, colour priority, colour and every
    /// modifier, copied from the effect data when it started.
    /// </summary>
    public class _currentStatus
    {
        /// <summary>
        /// Handle passed to StopCoroutine when the effect is ended early.
        /// </summary>
        public Coroutine _Routine;
        /// <summary>
        /// Name matched by substring in _passEffect, _stopCondition and RemoveColor.
        /// </summary>
        public string Effect;

        public int Priority;
        public Color EffectColour;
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
            int _attmp, int _defmp, int _mhpmp, int _aspdmp, int _evamp, int _criramp, int _cridmmp,
            int _accmp, int _mspdmp, int _genmp, int _stomp, int _spemp, int _bowmp, int _knimp, int _axemp, int _clump, int _malmp,


            int _toum, int _strm, int _quim, int _vitm, int _ragm, int _expm, int _refm,

            int _genm, int _stom, int _spem, int _bowm, int _knim, int _axem, int _clum, int _malm,

            int _fixhit, int _fixmiss, int _truedmg,
        int _cantcrit, int _fixcrit, int _cantattack, int _cantmove, int _cantuseskills,
        int _selfdamage, int _appbleed, int _apppoison

        )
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

    public void _eat(float _hp,string _itemName)
    {
        // Removes one item from the first non-empty slot whose item name equals _itemName exactly,
        // then heals and saves.
        for (int i = 0; i < Inventory_Script.Instance.inventorySlots.Length; i++)
        {
            if (!Inventory_Script.Instance.inventorySlots[i].IsEmpty)

            {
                
                    if (Inventory_Script.Instance.inventorySlots[i].CurrentItem.Item.ItemName == _itemName)
                {
                        Inventory_Script.Instance.inventorySlots[i].RemoveItem();
                        break;
                }
                

            }
        }
        // The int cast drops fractional healing, so 12.9 heals 12.
        IncreaseHealth((int)_hp);
        Inventory_Script.Instance.SaveInventory();
    }




    public void _refreshTierSize()
    {
        // At level 29 or more, the tier 0 models are hidden and the tier 1 models shown.
        if (_lv >= 29)
        {
            _status = 1;

            for (int i = 0; i < gameObject.GetComponent<_tierScript>()._Animals[0]._model.Length; i++)
            {
                gameObject.GetComponent<_tierScript>()._Animals[0]._model[i].SetActive(false);
            }
            for (int i = 0; i < gameObject.GetComponent<_tierScript>()._Animals[_status]._model.Length; i++)
            {
                gameObject.GetComponent<_tierScript>()._Animals[_status]._model[i].SetActive(true);
            }
        }



        // At level 69 or more, both earlier tiers are hidden and tier 2 is shown, so a level-70
        // pet passes through both blocks and ends at tier 2. Below 29, _status keeps its value and
        // only the scale is refreshed.
        if (_lv >= 69)
        {
            for (int i = 0; i < gameObject.GetComponent<_tierScript>()._Animals[0]._model.Length; i++)
            {
                gameObject.GetComponent<_tierScript>()._Animals[0]._model[i].SetActive(false);
            }
            for (int i = 0; i < gameObject.GetComponent<_tierScript>()._Animals[1]._model.Length; i++)
            {
                gameObject.GetComponent<_tierScript>()._Animals[1]._model[i].SetActive(false);
            }
            _status = 2;

            for (int i = 0; i < gameObject.GetComponent<_tierScript>()._Animals[_status]._model.Length; i++)
            {
                gameObject.GetComponent<_tierScript>()._Animals[_status]._model[i].SetActive(true);
            }
        }


        // Rescales to the final tier's size while the map icon stays at its world size.
        Vector3 scale1 = new Vector3(gameObject.GetComponent<_tierScript>()._Animals[_status]._size, gameObject.GetComponent<_tierScript>()._Animals[_status]._size, gameObject.GetComponent<_tierScript>()._Animals[_status]._size);
        ChangeParentScale(scale1);
    }
}
