/*
 * Drives the player character: joystick movement, trigger-based targeting, gathering and combat
 * rolls, derived stats, timed status effects, eating, cooking, knapping, taming and pet commands,
 * with some results sent to GameSparks. Entering a trigger copies the object's ObjectScript data
 * (category, required level, drop table, experience) into fields. RotatePlayer, the gather methods
 * and _pushToGS then read those fields, so they act on the last object entered. Combat works the
 * same way: _attackBasic stores _Enemy, which Calculate and HIT read on later calls. Status
 * effects start in _passEffect, run in _applyEffect, are listed in _currentstatus, and feed
 * CalculateColor and CalculateEffects, whose _effectsAmount FixedUpdate adds to health each
 * physics step. _getStatValues must run before any stat calculation, because it loads the
 * coefficients the formulas multiply.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using GameSparks.Api.Responses;
using GameSparks.Api.Requests;

public class Player : MonoBehaviour {

    
    /// <summary>
    /// Text field whose contents the item-grant button methods near the end of the class use as the
    /// item name to look up.
    /// </summary>
    public UnityEngine.UI.InputField _inputField;

	
	/// <summary>
	/// Radius of the circle around the player on which _petCall and _recallPet place the pet, at a
	/// random angle.
	/// </summary>
	public float _callingDistance;
	public GameObject _inactiveGO;
	public GameObject _healGO;
	public GameObject _attackGO;
	/// <summary>
	/// Distance used by _checkTamingTarget: any other tracked enemy closer than this to the taming
	/// target produces the separation error.
	/// </summary>
	public float _tamingDistance;
	public GameObject _cameraGO;
	public GameObject _pet;
	public GameObject _selection;
	/// <summary>
	/// Set in Calculate: true when the random attack type picks the faster animation speed, false
	/// otherwise.
	/// </summary>
	public bool _attackRatio;
	public GameObject _petTransfer;
	/// <summary>
	/// Heal amount stored by _startEating and applied later by _eat through IncreaseHealth.
	/// </summary>
	public int _hpToHeal;
	public GameObject _levelUp;
	public GameObject _sceneManager;
	/// <summary>
	/// Currently selected enemy. _attackBasic, HIT, _startTaming, _tamingAttempt and the pet
	/// commands all read it, and a successful taming sets it back to null.
	/// </summary>
	public GameObject _attackTarget;
	public GameObject _gamesparksGO;

    public Text _unitHealthText;
    /// <summary>
    /// Kept as a float so that the health bar value, _currentUnitHealth / _maxHp, is a fractional
    /// division rather than an integer one.
    /// </summary>
    public float _currentUnitHealth;
    public Slider _unitHealthSlider;
    /// <summary>
    /// Sum of effectAmount × 10 over active positive effects; _applyEffect adds to it and the
    /// effect end or _stopCoroutine subtracts the same amount. CalculateEffects compares it with
    /// _negativeBonus.
    /// </summary>
    public float _positiveBonus;
    /// <summary>
    /// Sum of effectAmount × 10 over active negative effects (effect type 0), kept in the same way
    /// as _positiveBonus.
    /// </summary>
    public float _negativeBonus;

    public GameObject _fishingNet;
    public GameObject _harpoon;
    public GameObject _fishingBasket;
    public GameObject _fishingRod;
    /// <summary>
    /// True while the player stands in a gatherable trigger. _getItem returns without rolling when
    /// it is false.
    /// </summary>
    public bool _insideObject;
    /// <summary>
    /// One-shot latch for the joystick-released branch of FixedUpdate, so the stop setup runs once
    /// per release rather than every step.
    /// </summary>
    private bool _doneOnce;
    private bool _doneOnce_02;
    /// <summary>
    /// One-shot latch for the joystick-held branch of FixedUpdate; each branch clears the other's
    /// latch so the two alternate.
    /// </summary>
    private bool _setCutOnce;
    /// <summary>
    /// Cleared on entering a Water trigger and set again on leaving it; _step picks the footstep
    /// sound from it.
    /// </summary>
    public bool _onLand = true;
    /// <summary>
    /// Public list of GameObjects; nothing in this class reads or writes it.
    /// </summary>
    public List<GameObject> Data = new List<GameObject>();

    /// <summary>
    /// Static reference set in Awake; the Instance getter falls back to a scene search when it is
    /// still null.
    /// </summary>
    public static Player instance;

    public static Player Instance
    {
        get
        {
            // Lazy fallback: when Instance is read before this object's Awake has run,
            // FindObjectOfType returns the first active Player in the scene and caches it.
            if (instance == null)
            {
                instance = FindObjectOfType<Player>();
            }
            return instance;
        }
    }

    void Awake()
    {
        // Assigning here rather than in Start means other scripts that read Player.instance in
        // their own Start find this object.
        instance = this;

        animator = GetComponent<Animator>();
    }

    public GameObject _inventory;

    public int _weaponState;

	public int TargetHealth;


	public GameObject _targetObject;

	public Inventory DeluxeInventory;
    public UnityEngine.UI.Button InteractiveBtn_1;


    public int[] CategoryLevels;
    /// <summary>
    /// Skill category of the current target, used both as an index into PlayerStats.CurrentLevelsI
    /// and as the experience category. The branches below treat 0 as fishing, 3 as mining, 5 as
    /// forestry, 9 as skinning and 10 as gathering.
    /// </summary>
    public int _categoryType;
    public string _categoryName;
    private string _objectName;
    private int _objectHealth;
    private int _reqLv;
    private int _baseExperience;
    private int ItemAmount;
    private int _fishingType;
    /// <summary>
    /// Drop table copied from the target's ObjectScript on trigger entry. Each entry holds a
    /// chance, an item name and an animation type.
    /// </summary>
    public List<_Object> _object = new List<_Object>();
    /// <summary>
    /// Enemy captured by _attackBasic. Calculate and HIT read it on later calls, so _attackBasic
    /// has to run before either of them.
    /// </summary>
    private GameObject _Enemy;
    
    public Transform TargetTransform;
    /// <summary>
    /// Maximum distance between the player and _attackTarget for _attackBasic, HIT and
    /// _getNearestEnemy.
    /// </summary>
    public float _attackDistance;
    /// <summary>
    /// Chooses the branch FixedUpdate takes: held-joystick movement when true, the one-shot stop
    /// setup when false. Start clears it.
    /// </summary>
    public bool UsingJoystick;
    private Rigidbody thisRigidbody;
    public Animator animator;
    public int _fishingTool;
    public Inventory inventory;
    public PlayerStats thePlayerStats;
    public Text statsText;
    public float moveSpeed;
    private Vector3 moveVector;
    public VirtualJoystick joystick;
    /// <summary>
    /// Enemies tracked for nearest-enemy search, resets on death, taming isolation checks and
    /// selection clearing. Start replaces it with an empty list and _checkForEnemies fills it.
    /// </summary>
    public List<GameObject> _enemiesData;

    /// <summary>
    /// Setup order matters. The GameSparks block runs only in live mode and sets _lv from the
    /// experience cached for category 19; otherwise _lv keeps its Inspector value. The lists are
    /// then replaced with empty ones, discarding any serialized entries. _getStatValues computes
    /// _maxHp, and only after that does health start full.
    /// </summary>
    private void Start()
    {
        if(TEST.instance.GamesparksLive)
        {
            _gamesparksGO = GameObject.FindGameObjectWithTag("Gamesparks");
            _equipmentScript.Instance._setCorrectWeapon();
            _equipmentScript.Instance._setCorrectArmour();
            // PlayerStats converts the stored experience of category 19 into a level, which the
            // stat formulas later add to every attribute.
            _lv = PlayerStats.instance._returnLv(GameSparksManager.instance._ctgdata[19]._skillExp);
        }
        
        thisRigidbody = GetComponent<Rigidbody>();
        _enemiesData = new List<GameObject>();
        _object = new List<_Object>();
        UsingJoystick = false;
        _getStatValues();
        // This has to follow _getStatValues: before that call _maxHp holds only its serialized
        // value, not the derived one.
        _currentUnitHealth = _maxHp; 
    }

    /// <summary>
    /// Runs once per physics step and does nothing after death (_inactive). In order it ticks
    /// health effects, drains the trailing damage bar, advances the taming bar, and then either
    /// moves the player or applies the stop setup.
    /// </summary>
    void FixedUpdate()
    {
        if (!_inactive)
        {
            // _underEffects and _effectsAmount come from CalculateEffects. The amount is added
            // every physics step, not every second. Example: with positive 30 and negative 10, the
            // amount is 2, so health rises by 2 each step until it reaches max.
            if (_underEffects)
            {
                if(_effectsAmount > 0)
                {
                    // Healing runs only while at or below max, and the clamp below keeps it from
                    // overshooting. The lerp layer takes the old slider value before the slider is
                    // updated, so it briefly shows the previous level.
                    if (_currentUnitHealth <= _maxHp)
                    {
                        _currentUnitHealth = _currentUnitHealth + _effectsAmount;
                        if (_currentUnitHealth > _maxHp) { _currentUnitHealth = _maxHp; }
                        _unitHealthText.text = "HP " + (_currentUnitHealth).ToString("0") + " / " + (_maxHp).ToString("0");
                        _lerpLayer.fillAmount = _unitHealthSlider.value;
                        _unitHealthSlider.value = _currentUnitHealth / _maxHp;
                    }
                }
                else if(_effectsAmount < 0)
                {
                    // Damage from effects has no lower clamp here. Health may pass below zero, and
                    // the check further down sends it through DecreaseHealth.
                    if (_currentUnitHealth >= 0)
                    {
                        _currentUnitHealth = _currentUnitHealth + _effectsAmount;
                        _unitHealthText.text = "HP " + (_currentUnitHealth).ToString("0") + " / " + (_maxHp).ToString("0");
                        _lerpLayer.fillAmount = _unitHealthSlider.value;
                        _unitHealthSlider.value = _currentUnitHealth / _maxHp;
                    }
                }

                // With no damage trail running, the lerp layer snaps to the slider so it never
                // lingers behind after a heal tick.
                if(!_lerpNeeded)
                    _lerpLayer.fillAmount = _unitHealthSlider.value;

                if (_currentUnitHealth <= 0)
                {
                    // Zero damage still reaches DecreaseHealth's death path, because the check
                    // there is current health <= 0. That path clamps to 0, marks the player
                    // inactive, calls _shutDown and resets the enemies.
                    DecreaseHealth(0);
                }
            }

            // The damage trail moves the lerp layer a fraction _lerpSpeed of the remaining gap
            // each step. Example: fill 0.8, slider 0.5, speed 0.1 gives 0.77, then 0.743, and so
            // on, until the fill is within 0.001 of the slider; then the layer is hidden.
            if(_lerpNeeded)
            {
                _lerpLayer.enabled = true;
                _lerpLayer.fillAmount = Mathf.Lerp(_lerpLayer.fillAmount, _unitHealthSlider.value, _lerpSpeed);
                if (_lerpLayer.fillAmount < _unitHealthSlider.value + 0.001f)
                {
                    _lerpNeeded = false;
                    _lerpLayer.enabled = false;
                }
            }

            // Time.deltaTime inside FixedUpdate is the fixed step, so the fill gains
            // 1/_tamingSpeed per second. Example: _tamingSpeed 4 fills the bar in 4 seconds.
            // Image.fillAmount clamps to 1, which lets the equality check succeed. The attempt is
            // then rolled and movement is unlocked.
            if (_tamingNeeded)
            {
                _tamingFill.fillAmount += (1.0f / _tamingSpeed) * Time.deltaTime;
                _perValue = _tamingFill.fillAmount * 100;
                _tamePercentage.text = _perValue.ToString("F0") + "%";
                if (_tamingFill.fillAmount == 1)
                {
                    _tamingNeeded = false;
                    _tamingTAB.SetActive(false);
                    _tamingAttempt();
                    _freeToMove = true;
                }
            }

            // Movement stops here while _freeToMove is false (eating, taming, death). The return
            // only skips the rest of this branch, because everything else in the step has already
            // run.
            if (UsingJoystick)
            {
                if (!_freeToMove)
                    return;

                PoolInput();
                Move();
                // Y position and rotation are frozen on the rigidbody. The height is then forced
                // to 0.12 every step, keeping the world x and z.
                thisRigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
                transform.localPosition = new Vector3(transform.position.x, 0.12f, transform.position.z);

                // First held step after a release: resets action animations, enables camera
                // following and switches to the run animation. Clearing _doneOnce lets the release
                // branch fire again later.
                if (!_setCutOnce)
                {
                    animator.SetBool("_resetAction", true);
                    _cameraGO.GetComponent<CameraController>()._usingCamera = true;
                    animator.SetBool("_attack", false);
                    thisRigidbody.constraints = RigidbodyConstraints.FreezePositionY;
                    thisRigidbody.constraints |= RigidbodyConstraints.FreezeRotation;
                    animator.SetBool("_attack", false);
                    animator.SetBool("_working", false);
                    animator.SetBool("_run", true);
                    _doneOnce = false;
                    _setCutOnce = true;
                }
            }
            else
            {
                // Runs once per release: freezes the rigidbody completely so the player cannot
                // drift, turns off camera following and clears every work animation flag.
                if (!_doneOnce)
                {
                    _cameraGO.GetComponent<CameraController>()._usingCamera = false;
                    thisRigidbody.constraints = RigidbodyConstraints.FreezeAll;
                    animator.SetBool("_run", false);
                    _doneOnce = true;
                    _setCutOnce = false;
                    animator.SetBool("_resetAction", false);
                    animator.SetBool("_fishing", false);
                    animator.SetBool("_mining", false);
                    animator.SetBool("_chopping", false);
                    animator.SetBool("_knapping", false);
                }
            }
        }
    }

    /// <summary>
    /// Moves forward along the current facing at moveSpeed units per second, whatever the stick
    /// deflection, then turns to the stick direction. Atan2(h, v) in degrees gives yaw: h 0, v 1
    /// gives 0 (facing +z); h 1, v 0 gives 90 (facing +x). The new facing applies to the next
    /// step's translation.
    /// </summary>
    void Move()
    {
        transform.Translate(Vector3.forward * moveSpeed * Time.deltaTime);
        
        transform.eulerAngles = new Vector3(0, Mathf.Atan2(joystick.Horizontal(), joystick.Vertical()) * 180 / Mathf.PI, 0);
    }

    /// <summary>
    /// Builds a horizontal direction from the stick and limits it to unit length without enlarging
    /// small inputs. Example: (0.9, 0, 0.9) has length about 1.27 and becomes about (0.707, 0,
    /// 0.707), while (0.3, 0, 0.4) is returned unchanged.
    /// </summary>
    private Vector3 PoolInput()
    {
        Vector3 dir = Vector3.zero;

        dir.x = joystick.Horizontal();
        dir.z = joystick.Vertical();

        if (dir.magnitude > 1)
        {
            dir.Normalize();
        }
        
        return dir;
    }

    /// <summary>
    /// Handles of effect coroutines, appended by _passEffect. _applyEffect finds its own handle by
    /// the index it had when it started.
    /// </summary>
    public List<UnityEngine.Coroutine> Coroutines = new List<UnityEngine.Coroutine>();
    /// <summary>
    /// Combat type passed with every hit to the enemy's DecreaseHealth; _setWeaponState replaces
    /// the default.
    /// </summary>
    public int _cmbType = 10;

    /// <summary>
    /// Death sequence. Marks the player inactive so FixedUpdate and DecreaseHealth stop acting,
    /// blocks movement, clears every action flag and plays Death from its start. It then destroys
    /// both colliders, so no further triggers or pickups reach this object.
    /// </summary>
    public void _shutDown()
    {
        _unitHealthText.text = (0).ToString();
        _inactive = true;
        _freeToMove = false;
        animator.SetBool("_run", false);
        animator.SetBool("_attack", false);
        animator.SetBool("_skinning", false);
        animator.SetBool("_fishing", false);
        animator.SetBool("_mining", false);
        animator.SetBool("_chopping", false);
        animator.SetBool("_knapping", false);
        animator.SetBool("_cooking", false);
        animator.SetBool("_working", true);
        animator.SetBool("DEATH", true);
        // gameObject.GetComponent<Player>() is this same component, so this is the local animator.
        gameObject.GetComponent<Player>().animator.Play("Death", 0, 0f);
        Destroy(gameObject.GetComponent<BoxCollider>());
        Destroy(gameObject.GetComponent<CapsuleCollider>());
    }
    /// <summary>
    /// Same flags and collider removal as _shutDown, but it jumps to the end (normalized time 1) of
    /// _baseIdle instead of playing Death, and leaves _inactive and _freeToMove unchanged.
    /// </summary>
    public void _setDeath()
    {
        Destroy(gameObject.GetComponent<BoxCollider>());
        Destroy(gameObject.GetComponent<CapsuleCollider>());
        animator.SetBool("_run", false);
        animator.SetBool("_attack", false);
        animator.SetBool("_working", false);
        animator.SetBool("_skinning", false);
        animator.SetBool("_fishing", false);
        animator.SetBool("_mining", false);
        animator.SetBool("_chopping", false);
        animator.SetBool("_knapping", false);
        animator.SetBool("_cooking", false);
        animator.SetBool("_working", true);
        animator.SetBool("DEATH", true);
        gameObject.GetComponent<Player>().animator.Play("_baseIdle", 0, 1f);
    }

    /// <summary>
    /// Half a second later, turns the run flag back on if the joystick is still held, in case
    /// another state cleared it in between.
    /// </summary>
    public IEnumerator _checkRun()
    {
        yield return new WaitForSeconds(0.5f);
        if(UsingJoystick)
        {
            animator.SetBool("_run", true);
        }
    }

    /// <summary>
    /// Switches to running and ends every work state, including hiding the four fishing tool
    /// models. StartCoroutine by name needs the IEnumerator method _checkRun to keep that exact
    /// name.
    /// </summary>
    public void _resetRun()
    {
        StartCoroutine("_checkRun");
        animator.SetBool("_run", true);
        animator.SetBool("_attack", false);
        animator.SetBool("_working", false);
        animator.SetBool("_skinning", false);
        animator.SetBool("_fishing", false);
        animator.SetBool("_mining", false);
        animator.SetBool("_chopping", false);
        animator.SetBool("_knapping", false);
        animator.SetBool("_cooking", false);
        _fishingNet.SetActive(false);
        _fishingBasket.SetActive(false);
        _harpoon.SetActive(false);
        _fishingRod.SetActive(false);
    }

    /// <summary>
    /// Opens the death panel only in live GameSparks mode and only when the manager's death status
    /// is 0.
    /// </summary>
    public void _openDeathPanel()
    {
        if(TEST.instance.GamesparksLive)
        {
            if(GameSparksManager.instance._deathStatus == 0)
            {
                GUI_MANAGER.instance._setDeath();
            }
        }
        
    }

    /// <summary>
    /// Picks up drops on contact. Unique items always go through AddItemUnique and the drop is
    /// destroyed. A normal item is destroyed and saved only when AddItem reports success, so a
    /// refused item stays in the world.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
		if (collision.gameObject.tag == "dropItem")
		{
			if (collision.gameObject.GetComponent<_uniqueItem>() != null)
			{
				DeluxeInventory.AddItemUnique(collision.gameObject.GetComponent<ItemScript>(), collision.gameObject.GetComponent<_uniqueItem>());
				Destroy(collision.gameObject);
				Inventory_Script.Instance.SaveInventory();
			}
			else
            {
				if (DeluxeInventory.AddItem(collision.gameObject.GetComponent<ItemScript>()))
				{
					Destroy(collision.gameObject);
					Inventory_Script.Instance.SaveInventory();
				}
			}
		}
	}

    public float maxDistance = 2f;

    /// <summary>
    /// Each tag test is a separate if rather than else-if. A collider matches only the branch for
    /// its own tag, and the Enemy branch can return early.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Border")
        {
            // Touching a Border trigger hands control to the scene manager's _exitRoom.
            _sceneManager.GetComponent<_sceneManager>()._exitRoom();
        }
        if(other.tag == "Water")
        {
            _onLand = false;
        }
        if (other.tag == "_market")
        {
            GUI_MANAGER.instance._bazaarBtn.SetActive(true);
        }
        // Enemy-tagged objects without a _rex component are loaded as a gather target in the same
        // way as resources, and the method then returns.
        if (other.tag == "Enemy")
		{
            if (other.GetComponent<_rex>() == null)
            {
                // The button is hidden while the target fields are rewritten and shown again at
                // the end, so it never appears with half-copied data.
                _insideObject = true;
                InteractiveBtn_1.gameObject.SetActive(false);
                _object.Clear();
                _targetObject = other.gameObject;
                _categoryType = other.GetComponent<ObjectScript>()._categoryType;
                _objectName = other.GetComponent<ObjectScript>()._objectName;
                _objectHealth = other.GetComponent<ObjectScript>()._objectHealth;
                _reqLv = other.GetComponent<ObjectScript>()._reqLv;
                _categoryName = other.GetComponent<ObjectScript>()._categoryName;
                ItemAmount = other.GetComponent<ObjectScript>()._object.Count;
                // The drop table is rebuilt from values (odds, name, animation type) into new
                // _Object instances with capacity preset to the entry count. Changing entries in
                // ObjectScript afterwards does not affect this copy.
                _object = new List<_Object>(other.GetComponent<ObjectScript>()._object.Count);
                for (int i = 0; i < ItemAmount; i++)
                {
                    _object.Add(new _Object(other.GetComponent<ObjectScript>()._object[i]._itemOdds,
                                    other.GetComponent<ObjectScript>()._object[i]._ItemName,
                                    other.GetComponent<ObjectScript>()._object[i]._animationType));
                }

                _baseExperience = other.GetComponent<ObjectScript>()._baseExperience;
                InteractiveBtn_1.gameObject.SetActive(true);
                return;
            }

            // A live animal reacts to the player entering its trigger: it takes the player as
            // target if it has none, and is enabled with _attackFree set.
            if(other.GetComponent<_rex>()._inactive == false)
            {
                if(other.GetComponent<_rex>()._rexTarget == null)
                {
                    other.GetComponent<_rex>()._rexTarget = this.gameObject;
                }
                other.GetComponent<_rex>()._attackFree = true;
                other.GetComponent<_rex>().enabled = true;
            }

            // An inactive animal is loaded as a gather target, but this branch leaves
            // _insideObject as it was. _getItem acts on it only if that flag is already true;
            // _skinItem does not check it.
            if(other.GetComponent<_rex>()._inactive == true)
            {
                InteractiveBtn_1.gameObject.SetActive(false);
                _object.Clear();
                _targetObject = other.gameObject;
                _categoryType = other.GetComponent<ObjectScript>()._categoryType;
                _objectName = other.GetComponent<ObjectScript>()._objectName;
                _objectHealth = other.GetComponent<ObjectScript>()._objectHealth;
                _reqLv = other.GetComponent<ObjectScript>()._reqLv;
                _categoryName = other.GetComponent<ObjectScript>()._categoryName;
                ItemAmount = other.GetComponent<ObjectScript>()._object.Count;
                _object = new List<_Object>(other.GetComponent<ObjectScript>()._object.Count);
                for (int i = 0; i < ItemAmount; i++)
                {
                    _object.Add(new _Object(other.GetComponent<ObjectScript>()._object[i]._itemOdds,
                                    other.GetComponent<ObjectScript>()._object[i]._ItemName,
                                    other.GetComponent<ObjectScript>()._object[i]._animationType));

                }

                _baseExperience = other.GetComponent<ObjectScript>()._baseExperience;
                InteractiveBtn_1.gameObject.SetActive(true);
            }            
        }
		// Trees load the target fields the same way, but without hiding the button or clearing the
		// old list first; the list is replaced anyway.
		if (other.tag == "Tree")
		{
            _insideObject = true;
            _targetObject = other.gameObject;
            _categoryType = other.GetComponent<ObjectScript>()._categoryType;
            _objectName = other.GetComponent<ObjectScript>()._objectName;
            _objectHealth = other.GetComponent<ObjectScript>()._objectHealth;
            _reqLv = other.GetComponent<ObjectScript>()._reqLv;
            _categoryName = other.GetComponent<ObjectScript>()._categoryName;
            ItemAmount = other.GetComponent<ObjectScript>()._object.Count;
            _object = new List<_Object>(other.GetComponent<ObjectScript>()._object.Count);
            for (int i = 0; i < ItemAmount; i++)
            {
                _object.Add(new _Object(other.GetComponent<ObjectScript>()._object[i]._itemOdds, 
                                        other.GetComponent<ObjectScript>()._object[i]._ItemName,
                                        other.GetComponent<ObjectScript>()._object[i]._animationType));
            }

            _baseExperience = other.GetComponent<ObjectScript>()._baseExperience;
            InteractiveBtn_1.gameObject.SetActive(true);
            
            
        }

		if (other.tag == "Resource")
		{
            _insideObject = true;
            InteractiveBtn_1.gameObject.SetActive(false);
            _object.Clear();
            _targetObject = other.gameObject;
            _categoryType = other.GetComponent<ObjectScript>()._categoryType;
            _objectName = other.GetComponent<ObjectScript>()._objectName;
            _objectHealth = other.GetComponent<ObjectScript>()._objectHealth;
            _reqLv = other.GetComponent<ObjectScript>()._reqLv;
            _categoryName = other.GetComponent<ObjectScript>()._categoryName;
            ItemAmount = other.GetComponent<ObjectScript>()._object.Count;
            _object = new List<_Object>(other.GetComponent<ObjectScript>()._object.Count);
            for (int i = 0; i < ItemAmount; i++)
            {
                _object.Add(new _Object(other.GetComponent<ObjectScript>()._object[i]._itemOdds,
                                        other.GetComponent<ObjectScript>()._object[i]._ItemName,
                                        other.GetComponent<ObjectScript>()._object[i]._animationType));
            }

            _baseExperience = other.GetComponent<ObjectScript>()._baseExperience;
            InteractiveBtn_1.gameObject.SetActive(true);

            
        }
	

        if (other.tag == "Fish")
        {
            _insideObject = true;
            _targetObject = other.gameObject;
            _categoryType = other.GetComponent<ObjectScript>()._categoryType;
            _objectName = other.GetComponent<ObjectScript>()._objectName;
            _objectHealth = other.GetComponent<ObjectScript>()._objectHealth;
            _reqLv = other.GetComponent<ObjectScript>()._reqLv;
            _categoryName = other.GetComponent<ObjectScript>()._categoryName;
            ItemAmount = other.GetComponent<ObjectScript>()._object.Count;
            // Fishing spots also carry a fishing type, which RotatePlayer compares with the
            // equipped _fishingTool.
            _fishingType = other.GetComponent<ObjectScript>()._fishingType;
            _object = new List<_Object>(other.GetComponent<ObjectScript>()._object.Count);
            for (int i = 0; i < ItemAmount; i++)
            {
                _object.Add(new _Object(other.GetComponent<ObjectScript>()._object[i]._itemOdds,
                                        other.GetComponent<ObjectScript>()._object[i]._ItemName,
                                        other.GetComponent<ObjectScript>()._object[i]._animationType));
            }

            _baseExperience = other.GetComponent<ObjectScript>()._baseExperience;
            InteractiveBtn_1.gameObject.SetActive(true);
           
        }

        // Building triggers bui01 to bui09 open the interaction button with the matching index 1
        // to 9; OnTriggerExit closes the same index.
        if (other.tag == "bui01")
        {
            GUI_MANAGER.instance._openIntBtn(1);
        }
        if (other.tag == "bui02")
        {
            GUI_MANAGER.instance._openIntBtn(2);
        }
        if (other.tag == "bui03")
        {
            GUI_MANAGER.instance._openIntBtn(3);
        }
        if (other.tag == "bui04")
        {
            GUI_MANAGER.instance._openIntBtn(4);
        }
        if (other.tag == "bui05")
        {
            GUI_MANAGER.instance._openIntBtn(5);
        }
        if (other.tag == "bui06")
        {
            GUI_MANAGER.instance._openIntBtn(6);
        }
        if (other.tag == "bui07")
        {
            GUI_MANAGER.instance._openIntBtn(7);
        }
        if (other.tag == "bui08")
        {
            GUI_MANAGER.instance._openIntBtn(8);
        }
        if (other.tag == "bui09")
        {
            GUI_MANAGER.instance._openIntBtn(9);
        }
    }
    
    private void _determineAnimation(int _type)
    {

    }


    /// <summary>
    /// Interrupts gathering: requests an action reset, fires the Cut trigger, clears the work flags
    /// and jumps to the end of _baseIdle.
    /// </summary>
    public void _shutAction()
    {
        animator.SetBool("_resetAction", true);
        animator.SetBool("_working", false);
        animator.SetTrigger("Cut");
        animator.SetBool("_fishing", false);
        animator.SetBool("_mining", false);
        animator.SetBool("_chopping", false);
        animator.SetBool("_skinning", false);
        gameObject.GetComponent<Player>().animator.Play("_baseIdle", 0, 1f);
    }

    /// <summary>
    /// Mirror of OnTriggerEnter for leaving areas. _targetObject keeps pointing at the last object
    /// entered; only the flag, the button and the drop table are cleared.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "_market")
        {
            GUI_MANAGER.instance._bazaarBtn.SetActive(false);
        }
        if (other.tag == "Water")
        {
            _onLand = true;
        }
        if (other.tag == "bui01")
        {
            GUI_MANAGER.instance._closeCtg(1);
        }
        if (other.tag == "bui02")
        {
            GUI_MANAGER.instance._closeCtg(2);
        }
        if (other.tag == "bui03")
        {
            GUI_MANAGER.instance._closeCtg(3);

        }
        if (other.tag == "bui04")
        {
            GUI_MANAGER.instance._closeCtg(4);
        }
        if (other.tag == "bui05")
        {
            GUI_MANAGER.instance._closeCtg(5);
        }
        if (other.tag == "bui06")
        {
            GUI_MANAGER.instance._closeCtg(6);

        }
        if (other.tag == "bui07")
        {
            GUI_MANAGER.instance._closeCtg(7);

        }
        if (other.tag == "bui08")
        {
            GUI_MANAGER.instance._closeCtg(8);

        }
        if (other.tag == "bui09")
        {
            GUI_MANAGER.instance._closeCtg(9);

        }

        if (other.tag == "Tree")
        {
            _insideObject = false;
            InteractiveBtn_1.gameObject.SetActive(false);
            _object.Clear();
        }

            // Leaving a Tree, Resource or Fish trigger empties _object and clears _insideObject,
            // so _getItem has nothing to roll afterwards.
            if (other.tag == "Resource")
		{
            _insideObject = false;
            InteractiveBtn_1.gameObject.SetActive(false);
            _object.Clear();
        }    

            if (other.tag == "Fish")
	    {
            _insideObject = false;
            InteractiveBtn_1.gameObject.SetActive(false);
            _object.Clear();
        }

            // Mirrors the Enemy entry cases. Leaving an object without _rex clears the target
            // flag; leaving an inactive animal hides the button and empties the table but keeps
            // _insideObject; leaving a live animal changes nothing.
            if (other.tag == "Enemy")
            {
                if (other.GetComponent<_rex>() == null)
                {
                    _insideObject = false;
                    InteractiveBtn_1.gameObject.SetActive(false);
                    _object.Clear();
                    return;
                }

                if (other.GetComponent<_rex>()._inactive == true)
                {
                    InteractiveBtn_1.gameObject.SetActive(false);
                    _object.Clear();
                }
            }
    }


    /// <summary>
    /// Stores equipment totals in the _e fields and the six gathering bonuses. Every field is
    /// zeroed and then overwritten, while _eatk and _emovSpd have no parameter and stay at zero.
    /// Nothing is recomputed here: _atk, _maxHp and the rest change only when _calculateStats runs
    /// afterwards.
    /// </summary>
    public void _setStats(
    int _str,
    int _qui,
    int _vit,
    int _tou,
    int _ref,
    int _rag,
    int _exp,
    int rawAtk,
    int choAtk,
    int axeAtk,
    int knifeAtk,
    int spearAtk,
    int clubAtk,
    int malletAtk,
    int bowAtk,
    int _def,
    int atkspd,
    int hp,
    int eva,
    int acc,
    int crate,
    int cdmg,
    int _for,
    int _min,
    int _fish,
    int _skin,
    int _bone,
    int _cloth
    )
    {
        _estrength = 0;
        _equickness = 0;
        _evitality = 0;
        _etoughness = 0;
        _ereflexes = 0;
        _erage = 0;
        _eexpertise = 0;
        _erawAtk = 0;
        _eChoAtk = 0;
        _eaxeAtk = 0;
        _eknifeAtk = 0;
        _espearAtk = 0;
        _eclubAtk = 0;
        _emalletAtk = 0;
        _ebowAtk = 0;
        _eatk = 0;
        _edef = 0;
        _eatkSpd = 0;
        _ecritRate = 0;
        _ecritDmg = 0;
        _emaxHp = 0;
        _eevs = 0;
        _eacc = 0;

        _forestryBonus = 0;
        _miningBonus = 0;
        _fishingBonus = 0;
        _skinningBonus = 0;
        _boneworkingBonus = 0;
        _clothingBonus = 0;
        _estrength = _str;
        _equickness = _qui;
        _evitality = _vit;
        _etoughness = _tou;
        _ereflexes = _ref;
        _erage = _rag;
        _eexpertise = _exp;
        _erawAtk = rawAtk;
        _eChoAtk = choAtk;
        _eaxeAtk = axeAtk;
        _eknifeAtk = knifeAtk;
        _espearAtk = spearAtk;
        _eclubAtk = clubAtk;
        _emalletAtk = malletAtk;
        _ebowAtk = bowAtk;
        _edef = _def;
        _eatkSpd = atkspd;
        _emaxHp = hp;
        _eevs = eva;
        _eacc = acc;
        _ecritRate = crate;
        _ecritDmg = cdmg;

        _forestryBonus = _for;
        _miningBonus = _min;
        _fishingBonus = _fish;
        _skinningBonus = _skin;
        _boneworkingBonus = _bone;
        _clothingBonus = _cloth;
    }

    /// <summary>
    /// Consumes shelter materials only when both thresholds are met: at least 6 stone and 8 wood,
    /// using the counts that countWood and countStone leave in s and w. Example: 10 wood and 5
    /// stone removes nothing; 8 wood and 6 stone removes all of them, one item per call.
    /// </summary>
    public void CheckInvForShelterMaterials()
    {

        inventory.countWood();
        inventory.countStone();
        
        if (inventory.s >= 6 && inventory.w>=8)
        {
            for (int i = 0; i < 8; i++)
            {
              
                inventory.RemoveWood();
                
            }
           

            for (int i =0; i<6; i++)
            {
                inventory.RemoveStone();
            }

        }
    }

    /// <summary>
    /// Starts gathering on the current target after the checks. The player is turned toward the
    /// target with pitch zeroed, keeping yaw and roll. The skill level for _categoryType must reach
    /// _reqLv, and the target must still have health. Non-fishing categories go straight to
    /// _startGathering; fishing also compares the spot's type with the equipped tool.
    /// </summary>
    public void RotatePlayer()
    {
        transform.LookAt(_targetObject.transform);
        Quaternion rot = transform.rotation;
        rot.eulerAngles = new Vector3(0.0f, rot.eulerAngles.y, rot.eulerAngles.z);
        transform.rotation = rot;

        // Example: _reqLv 5 with a category level of 3 skips everything and sends the error with
        // the required level and category name.
        if (_reqLv <= PlayerStats.instance.CurrentLevelsI[_categoryType])
        {
            if (_targetObject.GetComponent<ObjectScript>()._objectHealth > 0)
            {
                if (_categoryType != 0)
                    _startGathering();
                else
                {
                    // A tool matching the spot type starts fishing. A mismatch on spot types 1 to
                    // 4 reports which tool is needed; type 0 has no error here.
                    if (_fishingTool == _fishingType)
                    {
                        if (_fishingType == 0)
                        {
                            animator.SetInteger("_fishingType", 0);
                        }
                        if (_fishingType == 1)
                        {
                            animator.SetInteger("_fishingType", 1);
                        }
                        _startGathering();
                    }
                    else
                    {
                        if (_fishingType == 1)
                        {
                            if (_fishingTool != 1)
                            {
                                _errorScript.instance._sendError("Requires a fishing net");
                            }
                        }

                        if (_fishingType == 2)
                        {
                            if (_fishingTool != 2)
                            {
                                _errorScript.instance._sendError("Requires a fishing basket");
                            }
                        }

                        if (_fishingType == 3)
                        {
                            if (_fishingTool != 3)
                            {
                                _errorScript.instance._sendError("Requires a fishing harpoon");
                            }
                        }

                        if (_fishingType == 4)
                        {
                            if (_fishingTool != 4)
                            {
                                _errorScript.instance._sendError("Requires a fishing rod");
                            }
                        }
                    }

                    // A type 0 spot also accepts any of tools 1 to 4. Tool 1 on a type 0 spot
                    // fails the equality test above without an error and starts here. Tool 0 on a
                    // type 0 spot has already started above and matches none of these.
                    if(_fishingTool == 1 && _fishingType == 0)
                    {
                        animator.SetInteger("_fishingType", 0);
                        _startGathering();
                    }

                    if (_fishingTool == 2 && _fishingType == 0)
                    {
                        animator.SetInteger("_fishingType", 0);
                        _startGathering();
                    }

                    if (_fishingTool == 3 && _fishingType == 0)
                    {
                        animator.SetInteger("_fishingType", 0);
                        _startGathering();
                    }

                    if (_fishingTool == 4 && _fishingType == 0)
                    {
                        animator.SetInteger("_fishingType", 0);
                        _startGathering();
                    }
                }
            }                
        }
        else
        {
            _errorScript.instance._sendError("Requires Level " + _reqLv + " " + _categoryName);
        }
    }


        /// <summary>
        /// Chooses the next attack animation while attacking. If the captured enemy is an inactive
        /// animal, the attack ends and the interaction button is re-enabled. Example: _atkSpd 10
        /// and _eatkSpd 15 give 10/5f = 2 and, by integer division, 15/10 = 1, so Speed is 4 for
        /// type 4 and 3.3 for the others.
        /// </summary>
        public void Calculate()
	    {
            if(_Enemy.GetComponent<_rex>() != null && _Enemy.GetComponent<_rex>()._inactive)
            {
                StopAttack();
                InteractiveBtn_1.enabled = true;
                return;
            }


            animator.SetBool("Repeat", true);
            if (animator.GetBool("_attack"))
            {
                // With integer arguments Random.Range excludes the upper bound, so type is 1, 2, 3
                // or 4, and type 4 takes the faster branch.
                int type = UnityEngine.Random.Range(1, 5);
                if(type == 4 || type == 5)
                {
                    float _atkSpdValue = _atkSpd / 5f;
                    float _eatkspd = _eatkSpd / 10;
                    animator.SetFloat("Speed", _atkSpdValue + _eatkspd + 1);

                    _attackRatio = true;
                }
                else
                {
                    float _atkSpdValue = _atkSpd / 5f;
                    float _eatkspd = _eatkSpd / 10;
                    animator.SetFloat("Speed", _atkSpdValue + _eatkspd + 0.3f);

                    _attackRatio = false;
                }

                animator.SetInteger("_randomAttack", type);
            }
	    }

    /// <summary>
    /// Sets the animator speed from attack speed alone. Example: _atkSpd 10 gives Speed 2.
    /// </summary>
    void _calculateAttackSpeed()
    {
        float _atkSpdValue = _atkSpd / 5f;
        animator.SetFloat("Speed", _atkSpdValue);
    }


    /// <summary>
    /// While true, every gather roll method below rolls nothing.
    /// </summary>
    bool _resetGathering;
    /// <summary>
    /// Rolls each drop entry once. The integer roll 0–99 must be below the entry's odds plus the
    /// level margin (skill level minus required level). Example: odds 40, level 7, requirement 5
    /// gives 42, so 42 of the 100 rolls succeed. Each hit grants the item and damages the target.
    /// Experience is awarded once after the loop, whether or not anything dropped.
    /// </summary>
    public void CalculateResource()
    {
        if (_resetGathering == false)
        {
            for (int i = 0; i < ItemAmount; i++)
            {
                float rndNum = UnityEngine.Random.Range(0, 100);
                int lvlBonus = PlayerStats.instance.CurrentLevelsI[_categoryType] - _reqLv;
                int itemOdds = _object[i]._itemOdds + lvlBonus;
                if (rndNum < itemOdds)
                {
                    // A temporary item object carries the ItemScript that DeluxeInventory.AddItem
                    // takes. The item data is found by name in the Resources list, and the object
                    // is destroyed once the item has been added.
                    GameObject itemObject = Instantiate(InventoryManager.Instance.itemObject);
                    itemObject.AddComponent<ItemScript>();

                    ItemScript itemScript = itemObject.GetComponent<ItemScript>();
                    itemScript.Item = InventoryManager.Instance.ItemContainer.Resources.Find(x => x.ItemName == _object[i]._ItemName);
                    DeluxeInventory.AddItem(itemScript);
                    _itemsPopUpController.instance.SetPopUpItemBasic(_object[i]._ItemName, i);
                    Destroy(itemObject);
                    _targetObject.GetComponent<ObjectScript>().DecreaseHealth();
                }
            }
            
                PlayerStats.instance.Experience = _baseExperience;
                PlayerStats.instance.AddExperience(_categoryType);
        }
    }

    /// <summary>
    /// Plays the hit sound first, then rolls each entry against its plain odds, with no level
    /// margin. Every hit adds the item, damages the target, grants experience and saves the
    /// inventory.
    /// </summary>
    public void _tryGetItem()
    {
        HitSound();
        if (_resetGathering == false)
        {
            for (int i = 0; i < ItemAmount; i++)
            {
                float rndNum = UnityEngine.Random.Range(0, 100);
                if (rndNum < _object[i]._itemOdds)
                {
                    GameObject itemObject = Instantiate(InventoryManager.Instance.itemObject);
                    itemObject.AddComponent<ItemScript>();

                    ItemScript itemScript = itemObject.GetComponent<ItemScript>();
                    itemScript.Item = InventoryManager.Instance.ItemContainer.Resources.Find(x => x.ItemName == _object[i]._ItemName);
                    DeluxeInventory.AddItem(itemScript);
                    _itemsPopUpController.instance.SetPopUpItemBasic(_object[i]._ItemName, i);
                    Destroy(itemObject);
                    _targetObject.GetComponent<ObjectScript>().DecreaseHealth();
                    CalculateExp();
                    Inventory_Script.Instance.SaveInventory();
                }
            }
        }
    }

    /// <summary>
    /// Skinning roll. It stops as soon as the target object is no longer active, both before
    /// rolling and after each hit, and then resets the animations and hides the button. The level
    /// margin always uses skill index 9, whatever _categoryType holds.
    /// </summary>
    public void _skinItem()
    {
        if(!_targetObject.activeSelf)
        {
            _resetActions();
            InteractiveBtn_1.gameObject.SetActive(false);
            return;
        }

        if (_resetGathering == false)
        {
            for (int i = 0; i < ItemAmount; i++)
            {
                float rndNum = UnityEngine.Random.Range(0, 100);
                int lvlBonus = PlayerStats.instance.CurrentLevelsI[9] - _reqLv;
                int itemOdds = _object[i]._itemOdds + lvlBonus;
                if (rndNum < itemOdds)
                {
                    GameObject itemObject = Instantiate(InventoryManager.Instance.itemObject);
                    itemObject.AddComponent<ItemScript>();

                    ItemScript itemScript = itemObject.GetComponent<ItemScript>();
                    itemScript.Item = InventoryManager.Instance.ItemContainer.Resources.Find(x => x.ItemName == _object[i]._ItemName);
                    DeluxeInventory.AddItem(itemScript);
                    _itemsPopUpController.instance.SetPopUpItemBasic(_object[i]._ItemName, i);
                    Destroy(itemObject);
                    _targetObject.GetComponent<ObjectScript>().DecreaseHealth();
                    CalculateExp();
                    Inventory_Script.Instance.SaveInventory();
                    if (!_targetObject.activeSelf)
                    {
                        _resetActions();
                        InteractiveBtn_1.gameObject.SetActive(false);
                        return;
                    }
                }
            }
        }

    }

        /// <summary>
        /// Gather roll on a per-mille scale. The roll is 0–999 and the threshold is ten times (odds
        /// + level margin + category bonus). Example: odds 30, margin 2, forestry bonus 3 gives
        /// 350, a 35% chance. It returns early when the table is empty or the player has left the
        /// object. Categories outside 5, 3, 0 and 10 roll nothing but still save.
        /// </summary>
        public void _getItem()
        {
            // Computed before the early returns, so CurrentLevelsI must have an entry for
            // _categoryType even when nothing is rolled.
            int lvlBonus = PlayerStats.instance.CurrentLevelsI[_categoryType] - _reqLv;
            if (_object.Count == 0)
                return;

            if (!_insideObject)
                return;

            if (_categoryType == 5)
            {
                if (_resetGathering == false)
                {
                    for (int i = 0; i < ItemAmount; i++)
                    {

                        float rndNum = UnityEngine.Random.Range(0, 1000);
                        if (rndNum < (_object[i]._itemOdds * 10) + (lvlBonus * 10) + (_forestryBonus * 10))
                        {
                            GameObject itemObject = Instantiate(InventoryManager.Instance.itemObject);
                            itemObject.AddComponent<ItemScript>();

                            ItemScript itemScript = itemObject.GetComponent<ItemScript>();
                            itemScript.Item = InventoryManager.Instance.ItemContainer.Resources.Find(x => x.ItemName == _object[i]._ItemName);
                            DeluxeInventory.AddItem(itemScript);
                            _itemsPopUpController.instance.SetPopUpItemBasic(_object[i]._ItemName, i);
                            Destroy(itemObject);
                            _targetObject.GetComponent<ObjectScript>().DecreaseHealth();
                            CalculateExp();
                        }
                    }
                }
            }


            if (_categoryType == 3)
            {
                if (_resetGathering == false)
                {
                    for (int i = 0; i < ItemAmount; i++)
                    {
                        float rndNum = UnityEngine.Random.Range(0, 1000);
                        if (rndNum < (_object[i]._itemOdds * 10) + (lvlBonus * 10) + (_miningBonus *10))
                        {
                            GameObject itemObject = Instantiate(InventoryManager.Instance.itemObject);
                            itemObject.AddComponent<ItemScript>();

                            ItemScript itemScript = itemObject.GetComponent<ItemScript>();
                            itemScript.Item = InventoryManager.Instance.ItemContainer.Resources.Find(x => x.ItemName == _object[i]._ItemName);
                            DeluxeInventory.AddItem(itemScript);
                            _itemsPopUpController.instance.SetPopUpItemBasic(_object[i]._ItemName, i);
                            Destroy(itemObject);
                            _targetObject.GetComponent<ObjectScript>().DecreaseHealth();
                            CalculateExp();
                        }
                    }
                }
            }

            if (_categoryType == 0)
            {
                if (_resetGathering == false)
                {
                    for (int i = 0; i < ItemAmount; i++)
                    {
                        float rndNum = UnityEngine.Random.Range(0, 1000);
                        if (rndNum < (_object[i]._itemOdds * 10) + (lvlBonus * 10) + (_fishingBonus * 10))
                        {
                            GameObject itemObject = Instantiate(InventoryManager.Instance.itemObject);
                            itemObject.AddComponent<ItemScript>();

                            ItemScript itemScript = itemObject.GetComponent<ItemScript>();
                            itemScript.Item = InventoryManager.Instance.ItemContainer.Resources.Find(x => x.ItemName == _object[i]._ItemName);
                            DeluxeInventory.AddItem(itemScript);
                            _itemsPopUpController.instance.SetPopUpItemBasic(_object[i]._ItemName, i);
                            Destroy(itemObject);
                            _targetObject.GetComponent<ObjectScript>().DecreaseHealth();
                            CalculateExp();
                        }
                    }
                }
            }

            // Category 10 uses the fishing bonus in its threshold. Herbs and Wild Berries come
            // from the Consumables list with the consumable pop-up; every other name comes from
            // Resources.
            if (_categoryType == 10)
            {
                if (_resetGathering == false)
                {
                    for (int i = 0; i < ItemAmount; i++)
                    {
                        float rndNum = UnityEngine.Random.Range(0, 1000);
                        if (rndNum < (_object[i]._itemOdds * 10) + (lvlBonus * 10) + (_fishingBonus * 10))
                        {
                            GameObject itemObject = Instantiate(InventoryManager.Instance.itemObject);
                            itemObject.AddComponent<ItemScript>();

                            ItemScript itemScript = itemObject.GetComponent<ItemScript>();
                            if (_object[i]._ItemName != "Herbs" && _object[i]._ItemName != "Wild Berries")
                            {
                                itemScript.Item = InventoryManager.Instance.ItemContainer.Resources.Find(x => x.ItemName == _object[i]._ItemName);
                                _itemsPopUpController.instance.SetPopUpItemBasic(_object[i]._ItemName, i);
                            }
                            else
                            {
                                itemScript.Item = InventoryManager.Instance.ItemContainer.Consumables.Find(x => x.ItemName == _object[i]._ItemName);
                                _itemsPopUpController.instance.SetPopUpItemConsumables(_object[i]._ItemName);
                            }
                            DeluxeInventory.AddItem(itemScript);
                            Destroy(itemObject);
                            _targetObject.GetComponent<ObjectScript>().DecreaseHealth();
                            CalculateExp();
                        }
                    }
                }
            }
        // Saves once after all branches, even when nothing dropped; the early returns above skip
        // the save.
        Inventory_Script.Instance.SaveInventory();
        }

    public void _getSkinningItem()
    {
    }

    /// <summary>
    /// Reports gathering experience with the target's identity. The target GameObject's name must
    /// be an integer string, because Int32.Parse throws a FormatException on anything else.
    /// Negative object health is sent as 0. The skill experience is also written into the local
    /// GameSparks cache for that category.
    /// </summary>
    public void _pushToGS(int _ctg, int _sentExp)
    {
        string oIndex = _targetObject.gameObject.name.ToString();
        int _index = Int32.Parse(oIndex);
        int _current = _targetObject.GetComponent<ObjectScript>()._objectHealth;
        if (_current < 0)
        {
            _current = 0;
        }
        
        TestDisplayName.instance._sendExp(_ctg, _sentExp, _index, _current);
        _gamesparksGO.GetComponent<GameSparksManager>()._ctgdata[_ctg]._skillExp = _sentExp;
    }


    public void _sendAnimalState()
    {
    }

    /// <summary>
    /// Writes the new experience into the local cache before sending. For category 2 it also
    /// advances the fireplace from state 0 to 1, or from 1 to 2; state 2 stays. The LogEventRequest
    /// reply arrives asynchronously, and the callback only logs success or failure.
    /// </summary>
    public void _sendBasicExp(int _catType, int _exp)
    {
        _gamesparksGO.GetComponent<GameSparksManager>()._ctgdata[_catType]._skillExp = _exp;
        if(_catType == 2)
        {
            if(_fireplaceScript.instance._fireState == 0)
            {
                _fireplaceScript.instance._fireState = 1;
            }
            else if (_fireplaceScript.instance._fireState == 1)
            {
                _fireplaceScript.instance._fireState = 2;
            }
        }
        new GameSparks.Api.Requests.LogEventRequest()
                                       .SetEventKey("_addBasicExp")
                                        .SetEventAttribute("_ctgNmb", _catType)
                                        .SetEventAttribute("_ctgExp", _exp)
                                        .Send((response) => {
                                            if (!response.HasErrors)
                                            {
                                                Debug.Log("Received Player Data From GameSparks...");

                                            }
                                            else
                                            {
                                                Debug.Log("Error Loading Player Data...");
                                            }
                                        });
    }

    public void _sendFireSetUpExp()
    {
    }


    /// <summary>
    /// Writes the building string into the local cache before sending the UPDBUI event and again on
    /// success. On an error response the new string therefore remains in the cache.
    /// </summary>
    public void _updateBuilding(int _buildingNmb, string _string)
    {
        _gamesparksGO.GetComponent<GameSparksManager>()._buildlist[_buildingNmb]._buildString = _string;

        new GameSparks.Api.Requests.LogEventRequest()
                                       .SetEventKey("UPDBUI")
                                        .SetEventAttribute("_type", _buildingNmb)
                                        .SetEventAttribute("_data", _string)
                                        .Send((response) => {
                                            if (!response.HasErrors)
                                            {
                                                Debug.Log("Received Player Data From GameSparks...");
                                                _gamesparksGO.GetComponent<GameSparksManager>()._buildlist[_buildingNmb]._buildString = _string;
                                            }
                                            else
                                            {
                                                Debug.Log("Error Loading Player Data...");
                                            }
                                        });
    }
    

    /// <summary>
    /// Sets the animator and tool models for the current category. _gatheringAction on the
    /// equipment runs first, even when a later check rejects the action (no chopping tool, no
    /// scraper). Fishing selects the type 0–4 animation and shows the matching model for types 1–4.
    /// </summary>
    private void _startGathering()
    {
        _equipment.instance._gatheringAction();
        
                 
        if (_categoryType == 0)
        {
            if (_fishingType == 0)
            {
                animator.SetInteger("_fishingType", 0);
            }

            if (_fishingType == 1)
            {
                animator.SetInteger("_fishingType", 1);
            }
            if (_fishingType == 2)
            {
                animator.SetInteger("_fishingType", 2);
            }
            if (_fishingType == 3)
            {
                animator.SetInteger("_fishingType", 3);
            }
            if (_fishingType == 4)
            {
                animator.SetInteger("_fishingType", 4);
            }
            animator.SetBool("_working", true);
            animator.SetBool("_fishing", true);

            if (_fishingType == 1)
            {
                _fishingNet.SetActive(true);
            }
            if (_fishingType == 2)
            {
                _fishingBasket.SetActive(true);
            }
            if (_fishingType == 3)
            {
                _harpoon.SetActive(true);
            }
            if (_fishingType == 4)
            {
                _fishingRod.SetActive(true);
            }
        }

        if (_categoryType == 10)
        {
            animator.SetBool("_working", true);
            animator.SetBool("_gathering", true);
        }

        if (_categoryType == 3)
        {
            animator.SetBool("_working", true);
            animator.SetBool("_mining", true);

            animator.SetBool("_miningHandle", false);
            // Mining uses weapon slot 5. A Chopper or Handaxe sets up the gather without the
            // handle pose; a name containing Pick enables the handle pose. String.Contains is
            // case-sensitive, so Pick does not match pick.
            if (!_equipmentScript.Instance._equipmentSlots[5].IsEmpty)
            {
                string _wps = _equipmentScript.Instance._equipmentSlots[5].Items.Peek().Item.ItemName;

                if (_wps.Contains("Chopper"))
                {

                    _equipment.instance._setupGather(_equipmentScript.Instance._equipmentSlots[5].CurrentItem.Item.ItemName);
                }

                if (_wps.Contains("Handaxe"))
                {

                    _equipment.instance._setupGather(_equipmentScript.Instance._equipmentSlots[5].CurrentItem.Item.ItemName);
                }
            }
            if (!_equipmentScript.Instance._equipmentSlots[5].IsEmpty)
            {
                string _wps = _equipmentScript.Instance._equipmentSlots[5].Items.Peek().Item.ItemName;

                if (_wps.Contains("Pick"))
                {
                    animator.SetBool("_miningHandle", true);
                    _equipment.instance._setupGather(_equipmentScript.Instance._equipmentSlots[5].CurrentItem.Item.ItemName);
                }

                if (_wps.Contains("Chopper"))
                {
                }

                if (_wps.Contains("Handaxe"))
                {
                }
            }
        }

        if (_categoryType == 5)
        {
            // Forestry needs a name containing Axe, Chopper or Handaxe in slot 6 or slot 1.
            // Contains is case-sensitive, so Handaxe does not contain Axe. Example: a Stone Axe
            // enables the handle pose and _setupGather; a Flint Handaxe passes the check but
            // leaves the handle flag false.
            bool _haveEquipment = false;

            if (!_equipmentScript.Instance._equipmentSlots[6].IsEmpty)
            {
                string _secondary = _equipmentScript.Instance._equipmentSlots[6].Items.Peek().Item.ItemName;
                if(_secondary.Contains("Axe") || _secondary.Contains("Chopper") || _secondary.Contains("Handaxe"))
                {
                    _haveEquipment = true;
                }
            }
            if (!_equipmentScript.Instance._equipmentSlots[1].IsEmpty)
            {
                string _main = _equipmentScript.Instance._equipmentSlots[1].Items.Peek().Item.ItemName;
                if (_main.Contains("Axe") || _main.Contains("Chopper") || _main.Contains("Handaxe"))
                {
                    _haveEquipment = true;
                }
            }

            if(!_haveEquipment)
            {
                _errorScript.instance._sendError("Requires a chopper, handaxe or axe");
                return;
            }

            animator.SetBool("_choppingHandle", false);

            if (!_equipmentScript.Instance._equipmentSlots[6].IsEmpty)
            {
                string _secondary = _equipmentScript.Instance._equipmentSlots[6].Items.Peek().Item.ItemName;
                
                if (_secondary.Contains("Axe"))
                {
                    animator.SetBool("_choppingHandle", true);
                    _equipment.instance._setupGather(_equipmentScript.Instance._equipmentSlots[6].CurrentItem.Item.ItemName);
                }

                if (_secondary.Contains("Chopper"))
                {
                }

                if (_secondary.Contains("Handaxe"))
                {
                }
            }

            // When both slots hold an Axe, _setupGather is called twice and the main-hand slot 1
            // is set up last.
            if (!_equipmentScript.Instance._equipmentSlots[1].IsEmpty)
            {
                string _main = _equipmentScript.Instance._equipmentSlots[1].Items.Peek().Item.ItemName;

                if (_main.Contains("Axe"))
                {
                    animator.SetBool("_choppingHandle", true);
                    _equipment.instance._setupGather(_equipmentScript.Instance._equipmentSlots[1].CurrentItem.Item.ItemName);
                }

                if (_main.Contains("Chopper"))
                {
                }

                if (_main.Contains("Handaxe"))
                {
                }
            }
            animator.SetBool("_working", true);
            animator.SetBool("_chopping", true);
        }

        // Skinning needs something in equipment slot 10; otherwise it reports the scraper error
        // and sets no animation.
        if (_categoryType == 9)
        {
            if (_equipmentScript.Instance._equipmentSlots[10].IsEmpty)
            {
                _errorScript.instance._sendError("Requires a scraper");
                return;
            }
            animator.SetBool("_working", true);
            animator.SetBool("_skinning", true);
        }
    }

    /// <summary>
    /// Forwards to the target's ObjectScript, so _targetObject must still carry that component.
    /// </summary>
    public void HitSound()
    {
        _targetObject.GetComponent<ObjectScript>().PlayHit();
    }

    public void LevelCheck()
    {
        int[] maxlevels = new int[20];

        maxlevels[1] = 64;
        Debug.Log(maxlevels[1]);
    }

    /// <summary>
    /// Sets the experience amount on PlayerStats first and then adds it under the current category.
    /// The gather methods call this after each successful drop.
    /// </summary>
    public void CalculateExp()
    {
        thePlayerStats.Experience = _baseExperience;
        thePlayerStats.AddExperience(_categoryType);
    }

    /// <summary>
    /// Returns the first tracked enemy within attack distance in list order, not necessarily the
    /// closest one; returns null when none is in range.
    /// </summary>
    public GameObject _getNearestEnemy()
    {
        for(int i = 0; i < _enemiesData.Count; i++)
        {
            if (Vector3.Distance(_enemiesData[i].transform.position, transform.position) < _attackDistance)
            {
                return _enemiesData[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Begins a melee attack on the selected target. With no target it does nothing. The player
    /// turns toward the target with pitch zeroed. A target beyond _attackDistance gives an error
    /// without attacking. Otherwise _Enemy is captured for HIT and Calculate, and the attack flag
    /// starts the animation.
    /// </summary>
    public void _attackBasic()
    {
        if (!_attackTarget)
        {
            return;
        }
        transform.LookAt(_attackTarget.transform.localPosition);
        Quaternion rot = transform.rotation;
        rot.eulerAngles = new Vector3(0.0f, rot.eulerAngles.y, rot.eulerAngles.z);
        transform.rotation = rot;

        if (Vector3.Distance(_attackTarget.transform.position, gameObject.transform.position) > _attackDistance)
        {
            _errorScript.instance._sendError("Target is to far away from you");
            return;
        }
        
        _Enemy = _attackTarget;
        animator.SetBool("_attack", true);
    }

    /// <summary>
    /// Clears the attack flag and jumps to the end of _baseIdle, so the attack animation stops at
    /// once.
    /// </summary>
    public void StopAttack()
    {
        animator.SetBool("_attack", false);
        gameObject.GetComponent<Player>().animator.Play("_baseIdle", 0, 1f);
    }

    /// <summary>
    /// Appends every object tagged Enemy. Earlier entries are kept and duplicates are not skipped,
    /// so each call adds all tagged objects again.
    /// </summary>
    public void _checkForEnemies()
    {
        GameObject[] _all = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject enemy in _all)
        {
            _enemiesData.Add(enemy);
        }
    }


    /// <summary>
    /// Resolves one swing against the captured enemy. It ends the attack if the enemy has no _rex,
    /// is inactive or is out of range. It marks the target aggravated, which later blocks taming.
    /// It then rolls a crit and applies damage minus the enemy's defence, never below 0.
    /// </summary>
    public void HIT()
    {
        if(_Enemy.GetComponent<_rex>() == null)
        {
            InteractiveBtn_1.enabled = true;
            StopAttack();
            return;
        }

        if (_Enemy.GetComponent<_rex>()._inactive)
        {
            InteractiveBtn_1.enabled = true;
            StopAttack();
            return;
        }

        if (Vector3.Distance(_attackTarget.transform.position, gameObject.transform.position) > _attackDistance)
        {
            _errorScript.instance._sendError("Target is to far away from you");
            StopAttack();
            return;
        }

        _attackTarget.GetComponent<_rex>()._isAggravated = true;
        _dmgParticlesController.instance.gameObject.GetComponent<_combatSounds>()._playVoice();
        int affinityTest = (_affinity * _acc) / _Enemy.GetComponent<_rex>()._evs;

        // Whatever the quotient, both branches set the threshold to 100, and rndHit is 0–99, so
        // every roll passes the hit check.
        if(affinityTest > 100)
        {
            affinityTest = 100;
        }
        else
        {
            affinityTest = 100;
        }

        int rndHit = UnityEngine.Random.Range(0, 100);
        if (rndHit <= affinityTest)
        {
            int rndCrit = UnityEngine.Random.Range(0, 100);
            // The check is <=, so _critRate 10 succeeds on 0 to 10, which is 11 of 100 rolls.
            if(rndCrit <= _critRate)
            {
                // Crit base is _critDmg × _atk plus or minus _dmgVar, upper bound excluded.
                // Example: _atk 20, _critDmg 2, _dmgVar 3 gives 37–42. Each weapon skill with
                // positive attack then adds that attack plus its skill level × _atkLvBonus; knife
                // 5 at level 4 with bonus 3 adds 17.
                int dmgR = UnityEngine.Random.Range((_critDmg * _atk) - _dmgVar, (_critDmg * _atk) + _dmgVar);
                if (_rawAtk > 0)
                {
                    dmgR = dmgR + _rawAtk + (PlayerStats.instance.CurrentLevelsI[10] * _atkLvBonus);
                }

                if (_ChoAtk > 0)
                {
                    dmgR = dmgR + _ChoAtk + (PlayerStats.instance.CurrentLevelsI[11] * _atkLvBonus);
                }

                if (_knifeAtk > 0)
                {
                    dmgR = dmgR + _knifeAtk + (PlayerStats.instance.CurrentLevelsI[12] * _atkLvBonus);
                }

                if (_malletAtk > 0)
                {
                    dmgR = dmgR + _malletAtk + (PlayerStats.instance.CurrentLevelsI[16] * _atkLvBonus);
                }

                if (_clubAtk > 0)
                {
                    dmgR = dmgR + _clubAtk + (PlayerStats.instance.CurrentLevelsI[15] * _atkLvBonus);
                }

                if (_bowAtk > 0)
                {
                    dmgR = dmgR + _bowAtk + (PlayerStats.instance.CurrentLevelsI[17] * _atkLvBonus);
                }

                if (_spearAtk > 0)
                {
                    dmgR = dmgR + _spearAtk + (PlayerStats.instance.CurrentLevelsI[14] * _atkLvBonus);
                }

                if (_axeAtk > 0)
                {
                    dmgR = dmgR + _axeAtk + (PlayerStats.instance.CurrentLevelsI[13] * _atkLvBonus);
                }

                // Subtracting the enemy's defence can go negative, so the result is floored at 0
                // before it is applied.
                int DmgT = dmgR - _Enemy.GetComponent<_rex>()._def;
                if(DmgT < 0)
                {
                    DmgT = 0;
                }
                _Enemy.GetComponent<_rex>().DecreaseHealth(DmgT, _cmbType);
                _dmgTextController.instance._dmgToEnemyCrit(DmgT, _Enemy.transform);
                _dmgParticlesController.instance.Hit(_Enemy.transform.position);
            }
            else
            {

                // Normal hit: base damage is _atk plus or minus _dmgVar, upper bound excluded. The
                // same weapon-skill additions and defence floor follow, and a non-crit damage
                // number is shown.
                int dmgR = UnityEngine.Random.Range(_atk - _dmgVar, _atk + _dmgVar);
                if (_rawAtk > 0)
                {
                    dmgR = dmgR + _rawAtk + (PlayerStats.instance.CurrentLevelsI[10] * _atkLvBonus);
                }

                if (_ChoAtk > 0)
                {
                    dmgR = dmgR + _ChoAtk + (PlayerStats.instance.CurrentLevelsI[11] * _atkLvBonus);
                }

                if (_knifeAtk > 0)
                {
                    dmgR = dmgR + _knifeAtk + (PlayerStats.instance.CurrentLevelsI[12] * _atkLvBonus);
                }

                if (_malletAtk > 0)
                {
                    dmgR = dmgR + _malletAtk + (PlayerStats.instance.CurrentLevelsI[16] * _atkLvBonus);
                }

                if (_clubAtk > 0)
                {
                    dmgR = dmgR + _clubAtk + (PlayerStats.instance.CurrentLevelsI[15] * _atkLvBonus);
                }

                if (_bowAtk > 0)
                {
                    dmgR = dmgR + _bowAtk + (PlayerStats.instance.CurrentLevelsI[17] * _atkLvBonus);
                }

                if (_spearAtk > 0)
                {
                    dmgR = dmgR + _spearAtk + (PlayerStats.instance.CurrentLevelsI[14] * _atkLvBonus);
                }

                if (_axeAtk > 0)
                {
                    dmgR = dmgR + _axeAtk + (PlayerStats.instance.CurrentLevelsI[13] * _atkLvBonus);
                }

                int DmgT = dmgR - _Enemy.GetComponent<_rex>()._def;
                if (DmgT < 0)
                {
                    DmgT = 0;
                }
                _Enemy.GetComponent<_rex>().DecreaseHealth(DmgT, _cmbType);
                _dmgTextController.instance._dmgToEnemy(DmgT, _Enemy.transform);
                _dmgParticlesController.instance.Hit(_Enemy.transform.position);
            }
        }
    }

    public void CalculateAttack()
    {
    }

	/// <summary>
	/// Stores the weapon state on the animator and locally, and the combat type that HIT passes to
	/// the enemy.
	/// </summary>
	public void _setWeaponState(int i, int cmbType)
	{
        animator.SetInteger("_weaponState", i);
        _weaponState = i;
        _cmbType = cmbType;
    }

	/// <summary>
	/// Grants one item by exact name from a chosen item list, using the same temporary-object
	/// pattern as the gather code. List.Find returns null when no name matches, so the ItemScript
	/// then carries a null Item.
	/// </summary>
	public void _getWoodTest(string _ItemName)
	{
        GameObject itemObject = Instantiate(InventoryManager.Instance.itemObject);
        itemObject.AddComponent<ItemScript>();

        ItemScript itemScript = itemObject.GetComponent<ItemScript>();
        itemScript.Item = InventoryManager.Instance.ItemContainer.Resources.Find(x => x.ItemName == _ItemName);
        DeluxeInventory.AddItem(itemScript);
        Destroy(itemObject);
    }

    public void _getWeaponTest(string _ItemName)
    {
        GameObject itemObject = Instantiate(InventoryManager.Instance.itemObject);
        itemObject.AddComponent<ItemScript>();

        ItemScript itemScript = itemObject.GetComponent<ItemScript>();
        itemScript.Item = InventoryManager.Instance.ItemContainer.Weapons.Find(x => x.ItemName == _ItemName);
        DeluxeInventory.AddItem(itemScript);
        Destroy(itemObject);

    }
    public void _getToolTest(string _ItemName)
    {
        GameObject itemObject = Instantiate(InventoryManager.Instance.itemObject);
        itemObject.AddComponent<ItemScript>();

        ItemScript itemScript = itemObject.GetComponent<ItemScript>();
        itemScript.Item = InventoryManager.Instance.ItemContainer.Tools.Find(x => x.ItemName == _ItemName);
        DeluxeInventory.AddItem(itemScript);
        Destroy(itemObject);
    }

    public void _getGenToolTest(string _ItemName)
    {
        GameObject itemObject = Instantiate(InventoryManager.Instance.itemObject);
        itemObject.AddComponent<ItemScript>();

        ItemScript itemScript = itemObject.GetComponent<ItemScript>();
        itemScript.Item = InventoryManager.Instance.ItemContainer.GeneralTools.Find(x => x.ItemName == _ItemName);
        DeluxeInventory.AddItem(itemScript);
        Destroy(itemObject);
    }

    /// <summary>
    /// Converts a bonus into an animation speed multiplier. Example: amount 5 gives 5/10 + 1 = 1.5.
    /// The mining and fishing versions below use the same formula.
    /// </summary>
    public void _setForestrySpeedBonus(float amount)
    {
        animator.SetFloat("_choppingSpeed", (amount / 10) + 1);
    }
    public void _setMiningSpeedBonus(float amount)
    {
        animator.SetFloat("_miningSpeed", (amount / 10) + 1);
    }
    public void _setFishingSpeedBonus(float amount)
    {
        animator.SetFloat("_fishingSpeed", (amount / 10) + 1);
    }


    /// <summary>
    /// Adds the change to moveSpeed (a negative change slows the player), then picks the run
    /// animation speed from the result. Above 0 gives 0.1, above 1 gives 0.4, then 0.1 more for
    /// each whole unit up to 1.0 above 7. Example: 3.5 gives 0.6. At 0 or below the previous value
    /// stays.
    /// </summary>
    public void _setMovementSpeed(float _change)
    {
        moveSpeed = moveSpeed +_change;
        if (moveSpeed > 0)
        {
            animator.SetFloat("_runAnimSpeed", 0.1f);
            if (moveSpeed > 1)
            {
                animator.SetFloat("_runAnimSpeed", 0.4f);
                if (moveSpeed > 2)
                {
                    animator.SetFloat("_runAnimSpeed", 0.5f);
                    if (moveSpeed > 3)
                    {
                        animator.SetFloat("_runAnimSpeed", 0.6f);
                        if (moveSpeed > 4)
                        {
                            animator.SetFloat("_runAnimSpeed", 0.7f);
                            if (moveSpeed > 5)
                            {
                                animator.SetFloat("_runAnimSpeed", 0.8f);
                                if (moveSpeed > 6)
                                {
                                    animator.SetFloat("_runAnimSpeed", 0.9f);
                                    if (moveSpeed > 7)
                                    {
                                        animator.SetFloat("_runAnimSpeed", 1f);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

        /// <summary>
        /// Starts the fishing animation of the given type directly, without target, level or tool
        /// checks.
        /// </summary>
        public void _testFish(int _type)
        {
            animator.SetBool("_working", true);
            animator.SetInteger("_fishingType", _type);
            animator.SetBool("_fishing", true);
            animator.SetTrigger("_fishingTrigger");
        }

    /// <summary>
    /// Multiplier applied to each weapon skill level when HIT adds skill damage.
    /// </summary>
    public int _atkLvBonus = 3;
    /// <summary>
    /// Per-attribute-point coefficients copied from _statFormula; the stat formulas multiply these
    /// by the attribute values.
    /// </summary>
    private float _maxHpAtt;
    private float _atkAtt;
    private float _defAtt;
    private float _atkSpdAtt;
    private float _critRateAtt;
    private float _critDmgAtt;
    private float _evsAtt;
    private float _accAtt;
    private float _movSpdAtt;

    /// <summary>
    /// Per-level coefficients copied from _statFormula; the stat formulas multiply these by _lv.
    /// </summary>
    private float _maxHpLv;
    private float _atkLv;
    private float _defLv;
    private float _atkSpdLv;
    private float _critRateLv;
    private float _critDmgLv;
    private float _evsLv;
    private float _accLv;
    private float _movSpdLv;

    /// <summary>
    /// Half-width of the random damage spread in HIT.
    /// </summary>
    private int _dmgVar;

    /// <summary>
    /// Copies all coefficients from _statFormula and then computes the stats. Any stat calculation
    /// that runs before this uses the serialized coefficient values instead.
    /// </summary>
    void _getStatValues()
    {
        _maxHpAtt = _statFormula.instance._maxHpAtt;
        _atkAtt = _statFormula.instance._atkAtt;
        _defAtt = _statFormula.instance._defAtt;
        _atkSpdAtt = _statFormula.instance._atkSpdAtt;
        _critRateAtt = _statFormula.instance._critRateAtt;
        _critDmgAtt = _statFormula.instance._critDmgAtt;
        _evsAtt = _statFormula.instance._evsAtt;
        _accAtt = _statFormula.instance._accAtt;
        _movSpdAtt = _statFormula.instance._movSpdAtt;

        _maxHpLv = _statFormula.instance._maxHpLv;
        _atkLv = _statFormula.instance._atkLv;
        _defLv = _statFormula.instance._defLv;
        _atkSpdLv = _statFormula.instance._atkSpdLv;
        _critRateLv = _statFormula.instance._critRateLv;
        _critDmgLv = _statFormula.instance._critDmgLv;
        _evsLv = _statFormula.instance._evsLv;
        _accLv = _statFormula.instance._accLv;
        _movSpdLv = _statFormula.instance._movSpdLv;

        _dmgVar = _statFormula.instance._dmgVar;

        _calculateStats1();
    }

    /// <summary>
    /// The plain fields are current stats. Status effects raise or lower them, while the stat
    /// calculation sets them from base plus equipment.
    /// </summary>
    public int _lv;
    public int _strength;
    public int _quickness;
    public int _vitality;
    public int _toughness;
    public int _reflexes;
    public int _rage;
    public int _expertise;
    public int _atk;
    public int _def;
    public int _atkSpd;
    public int _critRate;
    public int _critDmg;
    public int _maxHp;
    public int _evs;
    public int _acc;
    public int _movSpd;
    public int _rawAtk;
    public int _ChoAtk;
    public int _axeAtk;
    public int _knifeAtk;
    public int _spearAtk;
    public int _clubAtk;
    public int _malletAtk;
    public int _bowAtk;

    /// <summary>
    /// Equipment totals, written by _setStats and added into the stat formulas.
    /// </summary>
    public int _estrength;
    public int _equickness;
    public int _evitality;
    public int _etoughness;
    public int _ereflexes;
    public int _erage;
    public int _eexpertise;
    public int _eatk;
    public int _edef;
    public int _eatkSpd;
    public int _ecritRate;
    public int _ecritDmg;
    public int _emaxHp;
    public int _eevs;
    public int _eacc;
    public int _emovSpd;
    public int _erawAtk;
    public int _eChoAtk;
    public int _eaxeAtk;
    public int _eknifeAtk;
    public int _espearAtk;
    public int _eclubAtk;
    public int _emalletAtk;
    public int _ebowAtk;

    /// <summary>
    /// Snapshots from the last stat calculation. Effect percentages are taken of these values, so
    /// applying and removing an effect changes a stat by the same amount.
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
    public int _brawAtk;
    public int _bChoAtk;
    public int _baxeAtk;
    public int _bknifeAtk;
    public int _bspearAtk;
    public int _bclubAtk;
    public int _bmalletAtk;
    public int _bbowAtk;

    /// <summary>
    /// Multiplied by _acc in HIT's hit threshold.
    /// </summary>
    public int _affinity;
  
    public int _forestryBonus;
    public int _miningBonus;
    public int _skinningBonus;
    public int _fishingBonus;
    public int _boneworkingBonus;
    public int _clothingBonus;

    /// <summary>
    /// Recomputes every derived stat from the Human base attributes, _lv and equipment. If no entry
    /// is named Human, the attributes keep their current values before the level is added. Formulas
    /// truncate toward zero. Example: atk coefficient 1.5, strength 10 + level 2 = 12, per-level
    /// coefficient 2 gives (int)(18 + 4) = 22, plus _eatk.
    /// </summary>
    public void _calculateStats()
    {
        for (int i = 0; i < _spawningScript.instance._animals.Count; i++)
        {
            if (_spawningScript.instance._animals[i]._Name == "Human")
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
        _strength = _strength + _lv;
        _quickness = _quickness + _lv;
        _vitality = _vitality + _lv;
        _toughness = _toughness + _lv;
        _reflexes = _reflexes + _lv;
        _rage = _rage + _lv;
        _expertise = _expertise + _lv;
        _atk = (int)(_atkAtt * _strength + _atkLv * _lv) + _eatk;
        _def = (int)(_defAtt * _toughness + _defLv * _lv) + _edef;
        // Only _atkSpd includes _atkSpeedMod; the _batkSpd snapshot leaves it out, so attack speed
        // effects are percentages of the value without that modifier.
        _atkSpd = (int)(_atkSpdAtt * _quickness + _atkSpdLv * _lv + _eatkSpd + _statFormula.instance._atkSpeedMod);
        _critRate = (int)(_critRateAtt * _rage + _critRateLv * _lv) + _ecritRate;
        _critDmg = (int)(_critDmgAtt * _rage + _critDmgLv * _lv) + _ecritDmg;
        _maxHp = (int)(_maxHpAtt * _vitality + _maxHpLv * _lv) + _emaxHp;
        _evs = (int)(_evsAtt * _reflexes + _evsLv * _lv) + _eevs;
        _acc = (int)(_accAtt * _expertise + _accLv * _lv) + _eacc;
        // Movement speed derives from moveSpeed, which _setMovementSpeed and effects change,
        // rather than from an attribute.
        _movSpd = (int)(_movSpdAtt * moveSpeed + _movSpdLv * _lv) + _emovSpd;
        _batk = (int)(_atkAtt * _strength + _atkLv * _lv) + _eatk;
        _bdef = (int)(_defAtt * _toughness + _defLv * _lv) + _edef;
        _batkSpd = (int)(_atkSpdAtt * _quickness + _atkSpdLv * _lv) + _eatkSpd;
        _bcritRate = (int)(_critRateAtt * _rage + _critRateLv * _lv) + _ecritRate;
        _bcritDmg = (int)(_critDmgAtt * _rage + _critDmgLv * _lv) + _ecritDmg;
        _bmaxHp = (int)(_maxHpAtt * _vitality + _maxHpLv * _lv) + _emaxHp;
        _bevs = (int)(_evsAtt * _reflexes + _evsLv * _lv) + _eevs;
        _bacc = (int)(_accAtt * _expertise + _accLv * _lv) + _eacc;
        _bmovSpd = (int)(_movSpdAtt * moveSpeed + _movSpdLv * _lv) + _emovSpd;
        _rawAtk = _erawAtk;
        _ChoAtk = _eChoAtk;
        _axeAtk = _eaxeAtk;
        _knifeAtk = _eknifeAtk;
        _spearAtk = _espearAtk;
        _clubAtk = _eclubAtk;
        _malletAtk = _emalletAtk;
        _bowAtk = _ebowAtk;

        // The label shows current over new max. Current health is not clamped to a lowered max
        // here.
        _unitHealthText.text = (_currentUnitHealth).ToString();
        _unitHealthText.text = "HP " + (_currentUnitHealth).ToString("0") + " / " + (_maxHp).ToString("0");

        _calculateAttackSpeed();
        // Pushes the gathering bonuses, attributes, weapon attacks and derived stats to the
        // equipment script in the order its _setAll signature expects.
        _equipmentScript.Instance._setAll(_forestryBonus, _miningBonus, _skinningBonus, _fishingBonus, _boneworkingBonus, _clothingBonus,
            _strength, _vitality, _toughness, _quickness, _reflexes, _expertise, _rage,
            _rawAtk, _ChoAtk, _axeAtk, _knifeAtk, _spearAtk, _clubAtk, _malletAtk, _bowAtk,
            _maxHp, _def, _atkSpd, _evs, _acc, _critRate, _critDmg);
    }

    /// <summary>
    /// Same formulas as _calculateStats, used by _getStatValues at startup. The only difference is
    /// the label, which shows max over max because Start fills health to max right afterwards.
    /// </summary>
    public void _calculateStats1()
    {
        for (int i = 0; i < _spawningScript.instance._animals.Count; i++)
        {
            if (_spawningScript.instance._animals[i]._Name == "Human")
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
        _strength = _strength + _lv;
        _quickness = _quickness + _lv;
        _vitality = _vitality + _lv;
        _toughness = _toughness + _lv;
        _reflexes = _reflexes + _lv;
        _rage = _rage + _lv;
        _expertise = _expertise + _lv;
        _atk = (int)(_atkAtt * _strength + _atkLv * _lv) + _eatk;
        _def = (int)(_defAtt * _toughness + _defLv * _lv) + _edef;
        _atkSpd = (int)(_atkSpdAtt * _quickness + _atkSpdLv * _lv + _eatkSpd + _statFormula.instance._atkSpeedMod);
        _critRate = (int)(_critRateAtt * _rage + _critRateLv * _lv) + _ecritRate;
        _critDmg = (int)(_critDmgAtt * _rage + _critDmgLv * _lv) + _ecritDmg;
        _maxHp = (int)(_maxHpAtt * _vitality + _maxHpLv * _lv) + _emaxHp;
        _evs = (int)(_evsAtt * _reflexes + _evsLv * _lv) + _eevs;
        _acc = (int)(_accAtt * _expertise + _accLv * _lv) + _eacc;
        _movSpd = (int)(_movSpdAtt * moveSpeed + _movSpdLv * _lv) + _emovSpd;
        _batk = (int)(_atkAtt * _strength + _atkLv * _lv) + _eatk;
        _bdef = (int)(_defAtt * _toughness + _defLv * _lv) + _edef;
        _batkSpd = (int)(_atkSpdAtt * _quickness + _atkSpdLv * _lv) + _eatkSpd;
        _bcritRate = (int)(_critRateAtt * _rage + _critRateLv * _lv) + _ecritRate;
        _bcritDmg = (int)(_critDmgAtt * _rage + _critDmgLv * _lv) + _ecritDmg;
        _bmaxHp = (int)(_maxHpAtt * _vitality + _maxHpLv * _lv) + _emaxHp;
        _bevs = (int)(_evsAtt * _reflexes + _evsLv * _lv) + _eevs;
        _bacc = (int)(_accAtt * _expertise + _accLv * _lv) + _eacc;
        _bmovSpd = (int)(_movSpdAtt * moveSpeed + _movSpdLv * _lv) + _emovSpd;
        _rawAtk = _erawAtk;
        _ChoAtk = _eChoAtk;
        _axeAtk = _eaxeAtk;
        _knifeAtk = _eknifeAtk;
        _spearAtk = _espearAtk;
        _clubAtk = _eclubAtk;
        _malletAtk = _emalletAtk;
        _bowAtk = _ebowAtk;

        _unitHealthText.text = (_bmaxHp).ToString();
        _unitHealthText.text = "HP " + (_maxHp).ToString("0") + " / " + (_maxHp).ToString("0");

        _calculateAttackSpeed();
        _equipmentScript.Instance._setAll(_forestryBonus, _miningBonus, _skinningBonus, _fishingBonus, _boneworkingBonus, _clothingBonus,
            _strength, _vitality, _toughness, _quickness, _reflexes, _expertise, _rage,
            _rawAtk, _ChoAtk, _axeAtk, _knifeAtk, _spearAtk, _clubAtk, _malletAtk, _bowAtk,
            _maxHp, _def, _atkSpd, _evs, _acc, _critRate, _critDmg);
    }

    /// <summary>
    /// One knapping tick. It counts down _knappCycles and acts when it reaches 1. It then uses up
    /// one unit of the selected rock: its tracked amount drops and one inventory item whose name
    /// contains the rock type is removed. It lowers the goal, restarts the countdown, rolls the
    /// result and grants experience. When the tracked amount hits zero the animations stop.
    /// </summary>
    public void _knapp()
    {
        bool _materialAmountZero = false;
        _knapping.instance._knappCycles--;
        if (_knapping.instance._knappCycles == 1)
        {
            for (int j = 0; j < _knapping.instance._resourcesamount.Count; j++)
            {
                if (_knapping.instance._resourcesamount[j]._resName == _knapping.instance._rockType)
                {
                    _knapping.instance._resourcesamount[j]._resAmount--;

                    _knapping.instance._materialAmount.text = _knapping.instance._resourcesamount[j]._resAmount.ToString();
                    if (_knapping.instance._resourcesamount[j]._resAmount == 0)
                    {
                        _materialAmountZero = true;
                    }
                    break;
                }
            }

            for (int j = 0; j < _inventory.GetComponent<Inventory_Script>().inventorySlots.Length; j++)
            {
                if (!_inventory.GetComponent<Inventory_Script>().inventorySlots[j].IsEmpty)
                {
                    if (_inventory.GetComponent<Inventory_Script>().inventorySlots[j].CurrentItem.Item.ItemName.Contains(_knapping.instance._rockType))
                    {
                        _inventory.GetComponent<Inventory_Script>().inventorySlots[j].RemoveItem();
                        break;
                    }
                }
            }

            _knapping.instance._knappGoal = _knapping.instance._knappGoal - 1;
            _knapping.instance._knappCycles = _knapping.instance._knappCyclesSize;
            float rndKnapp = UnityEngine.Random.Range(0, 100);
            // The level always comes from the cached category 6 experience, even outside live
            // mode. Example: chance 60, level 4, requirement 2 gives 62, so rolls 0–61 succeed.
            int lvlBonus = PlayerStats.instance._returnLv(GameSparksManager.instance._ctgdata[6]._skillExp) - _knapping.instance._reqLv;
            int knappChance = _knapping.instance._knappChance + lvlBonus;

            if (rndKnapp < knappChance)
            {
                _knapping.instance._knappSelected();
            }
            PlayerStats.instance.Experience = _knapping.instance._experienceKnapp;
            PlayerStats.instance.AddExperience(6);

            if (_materialAmountZero == true)
            {
                animator.SetBool("_resetAction", true);
                animator.SetBool("_working", false);
                animator.SetBool("_fishing", false);
                animator.SetBool("_mining", false);
                animator.SetBool("_chopping", false);
                animator.SetBool("_knapping", false);
                gameObject.GetComponent<Player>().animator.Play("_baseIdle", 0, 1f);
            }
        }
    }


    /// <summary>
    /// Counts _knappCycles down on each call and works one item when it is already 0. It removes
    /// one inventory item whose name equals the rock type, or stops knapping when none is left. The
    /// roll happens after the resource display refreshes. Success plays a sound, produces the
    /// selected item and, in live mode only, grants experience. Either outcome stops once
    /// _amountToKnapp reaches 0.
    /// </summary>
    public void _knappItem()
    {
        if (_knapping.instance._knappCycles == 0)
        {
            bool _gotResToKappAgain = false;
            for (int j = 0; j < _inventory.GetComponent<Inventory_Script>().inventorySlots.Length; j++)
            {
                if (!_inventory.GetComponent<Inventory_Script>().inventorySlots[j].IsEmpty)
                {
                    if (_inventory.GetComponent<Inventory_Script>().inventorySlots[j].CurrentItem.Item.ItemName == _knapping.instance._rockType)
                    {
                        _inventory.GetComponent<Inventory_Script>().inventorySlots[j].RemoveItem();
                        _gotResToKappAgain = true;
                        break;
                    }
                }
            }

            if(_gotResToKappAgain)
            { 
                float rndKnapp = UnityEngine.Random.Range(0, 100);
                int lvlBonus = 0;
                // Outside live mode the level margin is 0, so the roll uses the base chance alone.
                if (TEST.instance.GamesparksLive)
                    lvlBonus = PlayerStats.instance._returnLv(GameSparksManager.instance._ctgdata[6]._skillExp) - _knapping.instance._reqLv;
                else
                    lvlBonus = 0;

                int knappChance = _knapping.instance._knappChance + lvlBonus;
                _knapping.instance._refreshResource();

                if (rndKnapp < knappChance)
                {
                    _knapping.instance._playSuccessKnapp();
                    _knapping.instance._knappSelected();
                    if (TEST.instance.GamesparksLive)
                    {
                        PlayerStats.instance.Experience = _knapping.instance._experienceKnapp;
                        PlayerStats.instance.AddExperience(6);
                    }
                    if (_knapping.instance._amountToKnapp == 0)
                    {
                        _stepOutKnapping();
                    }
                }
                else
                {
                    _knapping.instance._playFailureKnapp();
                    if (_knapping.instance._amountToKnapp == 0)
                    {
                        _stepOutKnapping();
                    }
                }
            }
            else
            {
                _stepOutKnapping();
            }
        }
        else
        {
            _knapping.instance._knappCycles--;
        }
    }

    /// <summary>
    /// Works one cooking step when _cookCycles is 0 and otherwise counts down. The selected food
    /// name maps to the inventory name: listed meats become Raw &lt;name&gt; Meat, Potato, Corn and
    /// Pumpkin keep the name, Einkorn and Barley become &lt;name&gt; Dough, anything else becomes
    /// Raw &lt;name&gt;. The food is removed before the roll, so a failed roll still uses it up.
    /// </summary>
    public void _cookFood()
    {
        if (_fireplaceScript.instance._cookCycles == 0)
        {
            bool _gotFoodToCook = false;
            string _chosenFood = string.Empty;
            bool _skipRaw = false;
            if (_fireplaceScript.instance._selFoodTypeName.Contains("Boar") || _fireplaceScript.instance._selFoodTypeName.Contains("Glyptodon")
                || _fireplaceScript.instance._selFoodTypeName.Contains("Horse") || _fireplaceScript.instance._selFoodTypeName.Contains("Mouflon")
                || _fireplaceScript.instance._selFoodTypeName.Contains("Ibex") || _fireplaceScript.instance._selFoodTypeName.Contains("Elk")
                || _fireplaceScript.instance._selFoodTypeName.Contains("Tiger") || _fireplaceScript.instance._selFoodTypeName.Contains("Wolf")
                || _fireplaceScript.instance._selFoodTypeName.Contains("Auroch") || _fireplaceScript.instance._selFoodTypeName.Contains("Bear")
                || _fireplaceScript.instance._selFoodTypeName.Contains("Rhino") || _fireplaceScript.instance._selFoodTypeName.Contains("Mammoth"))
            {
                _chosenFood = "Raw " + _fireplaceScript.instance._selFoodTypeName + " Meat";
                _skipRaw = true;
            }
            if (_fireplaceScript.instance._selFoodTypeName.Contains("Potato") || _fireplaceScript.instance._selFoodTypeName.Contains("Corn")
                || _fireplaceScript.instance._selFoodTypeName.Contains("Pumpkin"))
            {
                _chosenFood = _fireplaceScript.instance._selFoodTypeName;
                _skipRaw = true;
            }
            if (_fireplaceScript.instance._selFoodTypeName.Contains("Einkorn") || _fireplaceScript.instance._selFoodTypeName.Contains("Barley"))
            {
                _chosenFood = _fireplaceScript.instance._selFoodTypeName + " Dough";
                _skipRaw = true;
            }

            // When several groups match, the later assignment wins; _skipRaw only prevents the Raw
            // fallback.
            if(!_skipRaw)
            {
                _chosenFood = "Raw " + _fireplaceScript.instance._selFoodTypeName;
            }

            for (int j = 0; j < _inventory.GetComponent<Inventory_Script>().inventorySlots.Length; j++)
            {
                if (!_inventory.GetComponent<Inventory_Script>().inventorySlots[j].IsEmpty)
                {
                    if (_inventory.GetComponent<Inventory_Script>().inventorySlots[j].CurrentItem.Item.ItemName == _chosenFood)
                    {
                        _inventory.GetComponent<Inventory_Script>().inventorySlots[j].RemoveItem();
                        _gotFoodToCook = true;
                        break;
                    }
                }
            }

            if (_gotFoodToCook)
            {
                float rndCook = UnityEngine.Random.Range(0, 100);
                int lvlBonus = 0;
                // Live mode takes the level from the cached category 1 experience; otherwise it
                // uses TEST's _cookingLevel. Example: base chance 70, level 3, requirement 5 gives
                // 68.
                if (TEST.instance.GamesparksLive)
                    lvlBonus = PlayerStats.instance._returnLv(GameSparksManager.instance._ctgdata[1]._skillExp) - _fireplaceScript.instance._reqCookLv;
                else
                    lvlBonus = TEST.instance._cookingLevel - _fireplaceScript.instance._reqCookLv;

                int cookChance = _fireplaceScript.instance._foodCookChance + lvlBonus;
                _fireplaceScript.instance._refreshResource();

                // A success cooks the selected item, saves the inventory and grants cooking
                // experience under category 1. Both outcomes stop cooking once _amountToCook
                // reaches 0.
                if (rndCook < cookChance)
                {
                    _fireplaceScript.instance._cookSelected();
                    Inventory_Script.Instance.SaveInventory();
                    PlayerStats.instance.Experience = _fireplaceScript.instance._cookExp;
                    PlayerStats.instance.AddExperience(1);
                    if (_fireplaceScript.instance._amountToCook == 0)
                    {
                        _stepOutCooking();
                    }
                }
                else
                {
                    if (_fireplaceScript.instance._amountToCook == 0)
                    {
                        _stepOutCooking();
                    }
                }
            }
            else
            {
                _stepOutCooking();
            }
        }
        else
        {
            _fireplaceScript.instance._cookCycles--;
        }
    }

    /// <summary>
    /// Ends cooking: re-enables the amount slider, clears every work flag and jumps to the end of
    /// _baseIdle.
    /// </summary>
    public void _stepOutCooking()
    {
        _fireplaceScript.instance._amountToCookSlider.enabled = true;
        animator.SetBool("_working", false);
        animator.SetBool("_skinning", false);
        animator.SetBool("_fishing", false);
        animator.SetBool("_mining", false);
        animator.SetBool("_chopping", false);
        animator.SetBool("_knapping", false);
        animator.SetBool("_cooking", false);
        gameObject.GetComponent<Player>().animator.Play("_baseIdle", 0, 1f);
    }

    /// <summary>
    /// Clears every work flag, including gathering, and jumps to the end of _baseIdle. _skinItem
    /// calls it when the target is gone.
    /// </summary>
    public void _resetActions()
    {
        animator.SetBool("_gathering", false);
        animator.SetBool("_working", false);
        animator.SetBool("_skinning", false);
        animator.SetBool("_fishing", false);
        animator.SetBool("_mining", false);
        animator.SetBool("_chopping", false);
        animator.SetBool("_knapping", false);
        animator.SetBool("_cooking", false);
        gameObject.GetComponent<Player>().animator.Play("_baseIdle", 0, 1f);
    }

    /// <summary>
    /// Same reset as _stepOutCooking, but it also stops the knapping sound and leaves the cooking
    /// slider alone.
    /// </summary>
    public void _stepOutKnapping()
    {
        _knapping.instance._stopKnappSound();
        animator.SetBool("_working", false);
        animator.SetBool("_fishing", false);
        animator.SetBool("_skinning", false);
        animator.SetBool("_mining", false);
        animator.SetBool("_chopping", false);
        animator.SetBool("_knapping", false);
        animator.SetBool("_cooking", false);
        gameObject.GetComponent<Player>().animator.Play("_baseIdle", 0, 1f);
    }

    /// <summary>
    /// Shows one pooled indicator on the negative side. When the pool returns null, nothing is
    /// shown.
    /// </summary>
    public void _setCursorsLEFT()
    {
        GameObject obj = _unitPanelTab.GetComponent<_hostileCursorScript>().GetPooledObjectLEFT();
        if(obj != null)
            obj.SetActive(true);
    }

    public void _setCursorsRIGHT()
    {
        GameObject obj = _unitPanelTab.GetComponent<_hostileCursorScript>().GetPooledObjectRIGHT();
        if (obj != null)
            obj.SetActive(true);
    }

    public void _resetCursors()
    {
            _unitPanelTab.GetComponent<_hostileCursorScript>()._reset();
    }

    /// <summary>
    /// Applies damage. It is ignored after death or for negative amounts. On reaching 0 or less,
    /// health is clamped to 0, the player shuts down, every enabled tracked animal gets its Reset
    /// flag, and the bars empty without a trail. Otherwise the slider drops and the lerp layer
    /// keeps the old fill to trail behind. Example: max 100, current 80, damage 20 leaves 60,
    /// slider 0.6, trail from 0.8.
    /// </summary>
    public void DecreaseHealth(int dmg)
    {
        if(_inactive)
        {
            return;
        }        

            if (dmg < 0)
            return;

            _currentUnitHealth = _currentUnitHealth - (dmg);

        _unitHealthText.text = (_currentUnitHealth).ToString("0");
        _unitHealthText.text = "HP " + (_currentUnitHealth).ToString("0") + " / " + (_maxHp).ToString("0");
        if (_currentUnitHealth <= 0)
        {
            _currentUnitHealth = 0;
            _unitHealthText.text = (_currentUnitHealth).ToString("0");
            _unitHealthText.text = "HP " + (_currentUnitHealth).ToString("0") + " / " + (_maxHp).ToString("0");
            _inactive = true;

            _shutDown();

            //Reset Health
            for(int i = 0; i < _enemiesData.Count; i++)
            {
                if (_enemiesData[i].GetComponent<_rex>() != null)
                {
                    if (_enemiesData[i].GetComponent<_rex>().enabled)
                    {
                        _enemiesData[i].GetComponent<_rex>().Reset = true;
                    }
                }
            }

            _lerpNeeded = false;
            _lerpLayer.fillAmount = 0;
            _unitHealthSlider.value = 0;
        }
        else
        {
            _unitHealthSlider.value = _currentUnitHealth / _maxHp;
            _lerpNeeded = true;
        }
    }

    /// <summary>
    /// Heals up to max and updates the label and slider. The lerp layer is set equal to the slider
    /// at once, so FixedUpdate ends the lerp on its next step and no trail shows for healing.
    /// </summary>
    public void IncreaseHealth(int heal)
    {
        _currentUnitHealth = _currentUnitHealth + heal;
        if (_currentUnitHealth > _maxHp)
        {
            _currentUnitHealth = _maxHp;
        }

        _unitHealthText.text = (_currentUnitHealth).ToString("0");
        _unitHealthText.text = "HP " + (_currentUnitHealth).ToString("0") + " / " + (_maxHp).ToString("0");
        _unitHealthSlider.value = _currentUnitHealth / _maxHp;
        _lerpNeeded = true;
        _lerpLayer.fillAmount = _unitHealthSlider.value;
    }

    /// <summary>
    /// Snapshot of one active status effect: its coroutine handle, name, display priority and
    /// colour, followed by the modifier values copied from the effect definition in _harperScript.
    /// </summary>
    public class _currentStatus
    {
        public Coroutine _Routine;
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

        //Skill Mods
        public int _genMP;
        public int _stoMP;
        public int _speMP;
        public int _bowMP;
        public int _kniMP;
        public int _axeMP;
        public int _cluMP;
        public int _malMP;

        //Att Mods
        public int _touM;
        public int _strM;
        public int _quiM;
        public int _vitM;
        public int _ragM;
        public int _expM;
        public int _refM;

        //Att Skill Mods
        public int _genM;
        public int _stoM;
        public int _speM;
        public int _bowM;
        public int _kniM;
        public int _axeM;
        public int _cluM;
        public int _malM;

        //Special Mods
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

        public _currentStatus(
            Coroutine _routine,
            string effect,
            int priority,
            Color effectColour,
            int _attmp,
            int _defmp,
            int _mhpmp,
            int _aspdmp,
            int _evamp,
            int _criramp,
            int _cridmmp,
            int _accmp,
            int _mspdmp,

            int _genmp,
            int _stomp,
            int _spemp,
            int _bowmp,
            int _knimp,
            int _axemp,
            int _clump,
            int _malmp,

            int _toum,
            int _strm,
            int _quim,
            int _vitm,
            int _ragm,
            int _expm,
            int _refm,

            int _genm,
            int _stom,
            int _spem,
            int _bowm,
            int _knim,
            int _axem,
            int _clum,
            int _malm,

            int _fixhit,
            int _fixmiss,
            int _truedmg,
            int _cantcrit,
            int _fixcrit,
            int _cantattack,
            int _cantmove,
            int _cantuseskills,

            int _selfdamage,
            int _appbleed,
            int _apppoison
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
    /// <summary>
    /// Active effects. _applyEffect adds an entry after its first yield; RemoveColor removes the
    /// first entry whose name contains the given text.
    /// </summary>
    public List<_currentStatus> _currentstatus = new List<_currentStatus>();

    /// <summary>
    /// Cleared while eating, taming or dead. FixedUpdate moves the player only when it is true.
    /// </summary>
    public bool _freeToMove = true;

    /// <summary>
    /// Stops the first active effect whose name contains _type. The match is a substring test, so a
    /// short name also matches any longer name that contains it.
    /// </summary>
    public void _stopCondition(string _type)
    {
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
    /// Stops an effect early and reverses what _applyEffect added, because the stopped coroutine
    /// never reaches its own reversal. The definition is found by substring match; with no match,
    /// _id stays 0 and the first definition is used. Percentages are recomputed from the current
    /// snapshots with integer division. Example: _batk 25 with 10% removes 2.
    /// </summary>
    public void _stopCoroutine(Coroutine _routine, string _typeString)
    {
        int _id = 0;
        StopCoroutine(_routine);

        for (int i = 0; i < _harperScript.instance._effects.Count; i++)
        {
            if (_harperScript.instance._effects[i]._effectName.Contains(_typeString))
            {
                _id = i;
                break;
            }
        }

        RemoveColor(_harperScript.instance._effects[_id]._effectName, _harperScript.instance._effects[_id]._effectPriority, _harperScript.instance._effects[_id]._effectColor);

        if(_harperScript.instance._effects[_id]._mspdMP != 0)
        {
            float _mspdReversed = _harperScript.instance._effects[_id]._mspdMP;
            _mspdReversed = _mspdReversed * -1;
            _setPuppetSpeed(_mspdReversed);
        }
        if (_harperScript.instance._effects[_id]._attMP != 0)
        {
            int _atkMS = (_batk * _harperScript.instance._effects[_id]._attMP) / 100;
            _atk = _atk - _atkMS;
        }
        if (_harperScript.instance._effects[_id]._defMP != 0)
        {
            int _defMS = (_bdef * _harperScript.instance._effects[_id]._defMP) / 100;
            _def = _def - _defMS;
        }
        if (_harperScript.instance._effects[_id]._mhpMP != 0)
        {
            int _mhpMS = (_bmaxHp * _harperScript.instance._effects[_id]._mhpMP) / 100;
            _maxHp = _maxHp - _mhpMS;
        }
        if (_harperScript.instance._effects[_id]._aspdMP != 0)
        {
            int _aspdMS = (_batkSpd * _harperScript.instance._effects[_id]._aspdMP) / 100;
            _atkSpd = _atkSpd - _aspdMS;
        }
        if (_harperScript.instance._effects[_id]._evaMP != 0)
        {
            int _evaMS = (_bevs * _harperScript.instance._effects[_id]._evaMP) / 100;
            _evs = _evs - _evaMS;
        }
        if (_harperScript.instance._effects[_id]._criraMP != 0)
        {
            int _criraMS = (_bcritRate * _harperScript.instance._effects[_id]._criraMP) / 100;
            _critRate = _critRate - _criraMS;
        }
        if (_harperScript.instance._effects[_id]._cridmMP != 0)
        {
            int _cridmMS = (_bcritDmg * _harperScript.instance._effects[_id]._cridmMP) / 100;
            _critDmg = _critDmg - _cridmMS;
        }
        if (_harperScript.instance._effects[_id]._accMP != 0)
        {
            int _accMS = (_bacc * _harperScript.instance._effects[_id]._accMP) / 100;
            _acc = _acc - _accMS;
        }
        if (_harperScript.instance._effects[_id]._mspdMP != 0)
        {
            int _mspdMS = (_bmovSpd * _harperScript.instance._effects[_id]._mspdMP) / 100;
            _movSpd = _movSpd - _mspdMS;
        }
        


        if (_harperScript.instance._effects[_id]._effectType == 0)
        {
            _negativeBonus = _negativeBonus - (_harperScript.instance._effects[_id]._effectAmount * 10);
        }
        else
        {
            _positiveBonus = _positiveBonus - (_harperScript.instance._effects[_id]._effectAmount * 10);
        }

        CalculateEffects();
        CalculateColor();

        _unitPanelTab.GetComponent<_effectsController>()._killEffect(_harperScript.instance._effects[_id]._effectName);
    }

    /// <summary>
    /// Starts an effect from its definition index. If an effect with that name is already active it
    /// is stopped first, which reverses its changes, so re-applying refreshes the effect instead of
    /// stacking it. The new coroutine is recorded in Coroutines and _routine.
    /// </summary>
    public void _passEffect(int _type)
    {
        bool _actionPassed = false;
        string _passedString = _harperScript.instance._effects[_type]._effectName;

        for (int i = 0; i < _currentstatus.Count; i++)
        {
            if (_currentstatus[i].Effect.Contains(_passedString))
            {
                _actionPassed = true;
                break;
            }
        }

        if (_actionPassed)
        {
            _stopCondition(_passedString);
            Coroutine _coroutine = StartCoroutine(_applyEffect(_type));
            Coroutines.Add(_coroutine);
            _routine = _coroutine;
        }
        else
        {
            Coroutine _coroutine = StartCoroutine(_applyEffect(_type));
            Coroutines.Add(_coroutine);
            _routine = _coroutine;
        }

        
    }

        /// <summary>
        /// Forwards to _setMovementSpeed. The raw _mspdMP value is added to moveSpeed, and a
        /// negated value removes it.
        /// </summary>
        public void _setPuppetSpeed(float _movSpeed)
        {
            _setMovementSpeed(_movSpeed);
        }    


    /// <summary>
    /// Runs one effect for its duration. Until the first yield, StartCoroutine runs this body
    /// inside the call, before _passEffect adds the handle, so the Count read first is the index
    /// the handle will take. The zero-second wait lets the Add happen before the handle is read.
    /// Percentages use the snapshots: _bdef 40 with 25% adds 10. After the duration, each change is
    /// reversed with the same formulas.
    /// </summary>
    public IEnumerator _applyEffect(int _type)
    {
        int _index = Coroutines.Count; // where _passEffect keeps this coroutine once started
        yield return new WaitForSeconds(0);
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
            _harperScript.instance._effects[_type]._appPoison
            ));

        // Takes a pooled effect icon from the unit panel; it is configured below and activated
        // only after the stat changes.
        GameObject obj = _unitPanelTab.GetComponent<_effectsController>().GetPooledObject();

        if (_harperScript.instance._effects[_type]._mspdMP != 0)
        {
            _setPuppetSpeed(_harperScript.instance._effects[_type]._mspdMP);
        }
        if (_harperScript.instance._effects[_type]._attMP != 0)
        {
            int _atkMP = (_batk * _harperScript.instance._effects[_type]._attMP) / 100;
            _atk = _atk + _atkMP;
        }
        if (_harperScript.instance._effects[_type]._defMP != 0)
        {
            int _defMP = (_bdef * _harperScript.instance._effects[_type]._defMP) / 100;
            _def = _def + _defMP;
        }
        if (_harperScript.instance._effects[_type]._mhpMP != 0)
        {
            int _mhpMP = (_bmaxHp * _harperScript.instance._effects[_type]._mhpMP) / 100;
            _maxHp = _maxHp + _mhpMP;
        }
        if (_harperScript.instance._effects[_type]._aspdMP != 0)
        {
            int _aspdMP = (_batkSpd * _harperScript.instance._effects[_type]._aspdMP) / 100;
            _atkSpd = _atkSpd + _aspdMP;
        }
        if (_harperScript.instance._effects[_type]._evaMP != 0)
        {
            int _evaMP = (_bevs * _harperScript.instance._effects[_type]._evaMP) / 100;
            _evs = _evs + _evaMP;
        }
        if (_harperScript.instance._effects[_type]._criraMP != 0)
        {
            int _criraMP = (_bcritRate * _harperScript.instance._effects[_type]._criraMP) / 100;
            _critRate = _critRate + _criraMP;
        }
        if (_harperScript.instance._effects[_type]._cridmMP != 0)
        {
            int _cridmMP = (_bcritDmg * _harperScript.instance._effects[_type]._cridmMP) / 100;
            _critDmg = _critDmg + _cridmMP;
        }
        if (_harperScript.instance._effects[_type]._accMP != 0)
        {
            int _accMP = (_bacc * _harperScript.instance._effects[_type]._accMP) / 100;
            _acc = _acc + _accMP;
        }
        if (_harperScript.instance._effects[_type]._mspdMP != 0)
        {
            int _mspdMP = (_bmovSpd * _harperScript.instance._effects[_type]._mspdMP) / 100;
            _movSpd = _movSpd + _mspdMP;
        }


        obj.transform.localScale = new Vector3(1, 1, 1);

        obj.GetComponent<ConditionScript>().waitTime = _harperScript.instance._effects[_type]._effectDuration;
        obj.GetComponent<ConditionScript>()._effectID = _harperScript.instance._effects[_type]._effectName;

        // The icon's first Image child gets the effect sprite and its second gets the colour, so
        // the pooled prefab needs at least two Image components.
        Image[] Images = obj.GetComponentsInChildren<Image>();
        Images[0].sprite = _harperScript.instance._effects[_type]._effectSprite;
        Images[1].color = _harperScript.instance._effects[_type]._effectColor;

        if (_harperScript.instance._effects[_type]._effectType == 0)
        {
            _negativeBonus = _negativeBonus + (_harperScript.instance._effects[_type]._effectAmount * 10);
        }
        else
        {
            _positiveBonus = _positiveBonus + (_harperScript.instance._effects[_type]._effectAmount * 10);
        }

        obj.SetActive(true);

        CalculateEffects();
        CalculateColor();

        // If _stopCoroutine stops this coroutine during the wait, nothing below runs;
        // _stopCoroutine carries out the same removal itself.
        yield return new WaitForSeconds(_harperScript.instance._effects[_type]._effectDuration);
        RemoveColor(_harperScript.instance._effects[_type]._effectName, _harperScript.instance._effects[_type]._effectPriority, _harperScript.instance._effects[_type]._effectColor);

        if (_harperScript.instance._effects[_type]._mspdMP != 0)
        {
            float _mspdReversed = _harperScript.instance._effects[_type]._mspdMP;
            _mspdReversed = _mspdReversed * -1;
            _setPuppetSpeed(_mspdReversed);
        }
        if (_harperScript.instance._effects[_type]._attMP != 0)
        {
            int _atkMS = (_batk * _harperScript.instance._effects[_type]._attMP) / 100;
            _atk = _atk - _atkMS;
        }
        if (_harperScript.instance._effects[_type]._defMP != 0)
        {
            int _defMS = (_bdef * _harperScript.instance._effects[_type]._defMP) / 100;
            _def = _def - _defMS;
        }
        if (_harperScript.instance._effects[_type]._mhpMP != 0)
        {
            int _mhpMS = (_bmaxHp * _harperScript.instance._effects[_type]._mhpMP) / 100;
            _maxHp = _maxHp - _mhpMS;
        }
        if (_harperScript.instance._effects[_type]._aspdMP != 0)
        {
            int _aspdMS = (_batkSpd * _harperScript.instance._effects[_type]._aspdMP) / 100;
            _atkSpd = _atkSpd - _aspdMS;
        }
        if (_harperScript.instance._effects[_type]._evaMP != 0)
        {
            int _evaMS = (_bevs * _harperScript.instance._effects[_type]._evaMP) / 100;
            _evs = _evs - _evaMS;
        }
        if (_harperScript.instance._effects[_type]._criraMP != 0)
        {
            int _criraMS = (_bcritRate * _harperScript.instance._effects[_type]._criraMP) / 100;
            _critRate = _critRate - _criraMS;
        }
        if (_harperScript.instance._effects[_type]._cridmMP != 0)
        {
            int _cridmMS = (_bcritDmg * _harperScript.instance._effects[_type]._cridmMP) / 100;
            _critDmg = _critDmg - _cridmMS;
        }
        if (_harperScript.instance._effects[_type]._accMP != 0)
        {
            int _accMS = (_bacc * _harperScript.instance._effects[_type]._accMP) / 100;
            _acc = _acc - _accMS;
        }
        if (_harperScript.instance._effects[_type]._mspdMP != 0)
        {
            int _mspdMS = (_bmovSpd * _harperScript.instance._effects[_type]._mspdMP) / 100;
            _movSpd = _movSpd - _mspdMS;
        }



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

	/// <summary>
	/// Removes the first active effect whose name contains _string; the priority and colour
	/// arguments do not affect the match.
	/// </summary>
	public void RemoveColor(string _string, int _priority, Color _color)
	{
		for (int i = 0; i < _currentstatus.Count; i++)
		{
			if (_currentstatus[i].Effect.Contains(_string))
			{
				_currentstatus.Remove(_currentstatus[i]);
				break;
			}
		}
	}


    /// <summary>
    /// Health bar fill image tinted by the highest-priority active effect; _fillColor is the tint
    /// used when no effect is active.
    /// </summary>
    public Image _sliderFill;
    public Color _fillColor;


    /// <summary>
    /// Tints the health bar. With no effects it restores the default colour, zeroes both bonus
    /// totals and recomputes effects, which clears _underEffects. With several, the highest
    /// priority wins and ties keep the earlier entry because the test is strict. Example:
    /// priorities 2, 5, 5 select index 1.
    /// </summary>
    public void CalculateColor()
    {
        int _count = _currentstatus.Count - 1;
        if (_currentstatus.Count <= 0)
        {
            _sliderFill.color = _fillColor;
            _positiveBonus = 0;
            _negativeBonus = 0;
            CalculateEffects();
            return;
        }

        if (_currentstatus.Count > 1)
        {
            int _priority = 0;
            for (int i = 0; i < _currentstatus.Count; i++)
            {
                if (i != 0)
                {
                    if (_currentstatus[i].Priority > _currentstatus[_priority].Priority)
                    {
                        _priority = i;
                    }
                }
            }
            _sliderFill.color = _currentstatus[_priority].EffectColour;
        }
        else
        {
            _sliderFill.color = _currentstatus[_count].EffectColour;
        }
    }

    public bool _underEffects;
    public float _effectsAmount;

    /// <summary>
    /// Turns the bonus totals into the per-step health change and the indicator count. Example:
    /// positive 30 and negative 10 give _effectsAmount 2 and 20 right-side indicators. Negative 30
    /// and positive 10 give −2 and 20 left-side indicators. Equal totals switch effects off.
    /// </summary>
    public void CalculateEffects()
    {
        _resetCursors();
        if (_positiveBonus > _negativeBonus)
        {
            _underEffects = true;

            float _effectTest = _positiveBonus - _negativeBonus;
            _effectTest /= 10;
            _effectsAmount = _effectTest;
            _effectTest *= 10;
            for (int i = 0; i < _effectTest; i++)
            {
                _setCursorsRIGHT();
            }
            return;
        }

        if (_positiveBonus < _negativeBonus)
        {
            _underEffects = true;

            float _effectTest = _negativeBonus - _positiveBonus;
            _effectTest *= -1;
            _effectTest /= 10;
            _effectsAmount = _effectTest;
            _effectTest *= 10;
            _effectTest *= -1;
            for (int i = 0; i < _effectTest; i++)
            {
                _setCursorsLEFT();
            }
            return;
        }

        //Reset
        if (_positiveBonus == _negativeBonus)
        {
            _underEffects = false;
            _resetCursors();
        }
    }

    /// <summary>
    /// Shows the level-up object for five seconds through the _lvlUpIE coroutine, started by name.
    /// </summary>
    public void _lvlUp()
    {
        StartCoroutine("_lvlUpIE");
    }
    IEnumerator _lvlUpIE()
    {
        _levelUp.SetActive(true);
        yield return new WaitForSeconds(5);
        _levelUp.SetActive(false);
    }

    /// <summary>
    /// Completes eating: shows the heal effect, adds the stored _hpToHeal and clears the eating
    /// flag. _eatParticle hides the heal object again.
    /// </summary>
    public void _eat()
    {
        _healGO.SetActive(true);
        IncreaseHealth(_hpToHeal);
        animator.SetBool("_eating", false);

    }

    public void _setupLayout()
    {
        animator.SetBool("_working", true);
        animator.SetBool("_settingLayout", true);
    }
    public void _stopLayout()
    {
        animator.SetBool("_working", false);
        animator.SetBool("_settingLayout", false);
        gameObject.GetComponent<Player>().animator.Play("_baseIdle", 0, 1f);
    }

    public bool _tamingNeeded;

    /// <summary>
    /// Cancels eating: clears run, attack, work and eating flags, jumps to the end of _baseIdle and
    /// unlocks movement.
    /// </summary>
    public void _stopEat()
    {
        animator.SetBool("_run", false);
        animator.SetBool("_attack", false);
        animator.SetBool("_working", false);
        animator.SetBool("_eating", false);
        gameObject.GetComponent<Player>().animator.Play("_baseIdle", 0, 1f);
        _freeToMove = true;
    }

    /// <summary>
    /// Begins eating: stores the heal amount, removes the first inventory item with that exact
    /// name, saves, and starts the eating animation. Health is not added here; _eat applies
    /// _hpToHeal. _eatParticle blocks movement for 1.5 seconds.
    /// </summary>
    public void _startEating(int _hp, string _itemName)
    {
        _hpToHeal = _hp;
        for (int j = 0; j < _inventory.GetComponent<Inventory_Script>().inventorySlots.Length; j++)
        {
            if (!_inventory.GetComponent<Inventory_Script>().inventorySlots[j].IsEmpty)
            {
                if (_inventory.GetComponent<Inventory_Script>().inventorySlots[j].CurrentItem.Item.ItemName == _itemName)
                {
                    _inventory.GetComponent<Inventory_Script>().inventorySlots[j].RemoveItem();
                    break;
                }
            }
        }
        Inventory_Script.Instance.SaveInventory();

        animator.SetBool("_attack", false);
        animator.SetBool("_working", true);
        animator.SetBool("_eating", true);

        StartCoroutine("_eatParticle");
    }

    IEnumerator _eatParticle()
    {
        _freeToMove = false;
        yield return new WaitForSeconds(1.5f);
        _healGO.SetActive(false);
        _freeToMove = true;
    }

	public void _eatFood(int _hp, string _itemName)
    {
        
    }

	/// <summary>
	/// Places a pet card with fixed preset values. The card item is found by name in the Pets list,
	/// and _petTransfer's _uniqueItem carries the preset name, experience, seven attributes of 12
	/// and 700 current HP into _placeCard.
	/// </summary>
	public void _getCard(string _cardName)
	{
        GameObject itemObject = Instantiate(InventoryManager.Instance.itemObject);
        itemObject.AddComponent<ItemScript>();

        ItemScript itemScript = itemObject.GetComponent<ItemScript>();
        itemScript.Item = InventoryManager.Instance.ItemContainer.Pets.Find(x => x.ItemName == _cardName);
        _petTransfer.GetComponent<_uniqueItem>()._cardName = _cardName;
        _petTransfer.GetComponent<_uniqueItem>()._gameName = "Bonnie";
        _petTransfer.GetComponent<_uniqueItem>()._exp = 2450;
        _petTransfer.GetComponent<_uniqueItem>()._strength = 12;
        _petTransfer.GetComponent<_uniqueItem>()._quickness = 12;
        _petTransfer.GetComponent<_uniqueItem>()._vitality = 12;
        _petTransfer.GetComponent<_uniqueItem>()._toughness = 12;
        _petTransfer.GetComponent<_uniqueItem>()._reflexes = 12;
        _petTransfer.GetComponent<_uniqueItem>()._rage = 12;
        _petTransfer.GetComponent<_uniqueItem>()._expertise = 12;
        _petTransfer.GetComponent<_uniqueItem>()._currentHp = 700;
        DeluxeInventory._placeCard(itemScript, _petTransfer.GetComponent<_uniqueItem>());
        Destroy(itemObject);
        _inventory.GetComponent<Inventory_Script>().SaveInventory();
    }

    /// <summary>
    /// Hides the attack UI, and the selection marker and unit panel of every tracked animal that
    /// has a unit panel.
    /// </summary>
    public void _closeEnemySelections()
    {
        instance._attackGO.SetActive(false);
        for (int i = 0; i < _enemiesData.Count; i++)
        {
            if (_enemiesData[i].GetComponent<_rex>() != null)
            {
                if (_enemiesData[i].GetComponent<_rex>()._unitPanelTab != null)
                {
                    _enemiesData[i].GetComponent<_rex>()._selection.SetActive(false);
                    _enemiesData[i].GetComponent<_rex>()._unitPanelTab.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// Applies effect _type to the selected animal, but only when it has an enabled, active _rex.
    /// </summary>
    public void _attackSkill(int _type)
    {
        if (_attackTarget != null)
        {
            if(_attackTarget.GetComponent<_rex>() != null)
            {
                if (_attackTarget.GetComponent<_rex>().enabled)
                {
                    if (!_attackTarget.GetComponent<_rex>()._inactive)
                    {
                        _attackTarget.GetComponent<_rex>()._passEffect(_type);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Resolves taming when the bar fills. It finds the first inventory slot holding the taming
    /// item; with none, no roll happens. The roll is 0–999 against _tamingChance, so 250 means 25%.
    /// On success the animal becomes the pet: it leaves _enemiesData, gets an AI with fixed
    /// settings and its base attributes, loses _rex and ObjectScript, and a pet card fills
    /// equipment slot 14.
    /// </summary>
    public void _tamingAttempt()
    {
        for (int j = 0; j < _inventory.GetComponent<Inventory_Script>().inventorySlots.Length; j++)
        {
            if ((!_inventory.GetComponent<Inventory_Script>().inventorySlots[j].IsEmpty) && (_inventory.GetComponent<Inventory_Script>().inventorySlots[j].CurrentItem.Item.ItemName == _usedTamingItem))
            {
                _inventory.GetComponent<Inventory_Script>().inventorySlots[j].RemoveItem();
                _inventory.GetComponent<Inventory_Script>()._actionsCheck();
                int rndNum = UnityEngine.Random.Range(0, 1000);
                if (rndNum < _tamingChance)
                {
                    _itemsPopUpController.instance._successTaming.transform.position = new Vector3(_attackTarget.transform.position.x, _attackTarget.transform.position.y + 2f, _attackTarget.transform.position.z);
                    _itemsPopUpController.instance._successTaming.SetActive(true);
                    for(int i = 0; i < _spawningScript.instance._animals.Count; i++)
                    {
                        // Uses the first animal definition whose name contains the target's object
                        // name. Index i is used again further down to name the card.
                        if (_spawningScript.instance._animals[i]._Name.Contains(_attackTarget.GetComponent<ObjectScript>()._objectName))
                        {
                            for (int k = 0; k < _enemiesData.Count; k++)
                            {
                                if (_attackTarget == _enemiesData[k].gameObject)
                                {
                                    _enemiesData.Remove(_attackTarget);
                                    break;
                                }
                            }


                            _attackTarget.AddComponent<AI>();
                            _attackTarget.GetComponent<AI>()._followDistance = 3;
                            _attackTarget.GetComponent<AI>()._animSpeed = 1;
                            _attackTarget.GetComponent<AI>()._movementSpeed = 2.5f;
                            _attackTarget.GetComponent<AI>()._status = 0;
                            _attackTarget.tag = "Pet";

                            _attackTarget.GetComponent<_rex>()._unitPanelTab.SetActive(false);
                            this._pet = _attackTarget;

                            this._pet.GetComponent<AI>()._selection = _attackTarget.GetComponent<_rex>()._selection;
                            this._pet.GetComponent<AI>()._mapIcon = _attackTarget.GetComponent<_rex>()._mapIcon;
                            this._attackTarget = null;

                            int _str = 0;
                            int _qui = 0;
                            int _vit = 0;
                            int _tou = 0;
                            int _ref = 0;
                            int _rag = 0;
                            int _exp = 0;
                            this._pet.name = this._pet.GetComponent<ObjectScript>()._objectName;
                            for (int j2 = 0; j2 < _spawningScript.instance._animals.Count; j2++)
                            {
                                if (_spawningScript.instance._animals[j2]._Name.Contains(this._pet.GetComponent<ObjectScript>()._objectName))
                                {
                                    _str = _spawningScript.instance._animals[j2]._baseStr;
                                    _qui = _spawningScript.instance._animals[j2]._baseQui;
                                    _vit = _spawningScript.instance._animals[j2]._baseVit;
                                    _tou = _spawningScript.instance._animals[j2]._baseTou;
                                    _ref = _spawningScript.instance._animals[j2]._baseRefl;
                                    _rag = _spawningScript.instance._animals[j2]._baseRag;
                                    _exp = _spawningScript.instance._animals[j2]._baseExper;
                                    break;
                                }
                            }

                            this._pet.GetComponent<AI>()._strength = _str;
                            this._pet.GetComponent<AI>()._quickness = _qui;
                            this._pet.GetComponent<AI>()._vitality = _vit;
                            this._pet.GetComponent<AI>()._toughness = _tou;
                            this._pet.GetComponent<AI>()._reflexes = _ref;
                            this._pet.GetComponent<AI>()._rage = _rag;
                            this._pet.GetComponent<AI>()._expertise = _exp;

                            this._pet.GetComponent<AI>()._lv = 1;
                            this._pet.GetComponent<AI>()._lerpSpeed = 0.1f;
                            this._pet.GetComponent<AI>()._attackDistance = 2;
                            this._pet.GetComponent<AI>()._affinity = 50;
                            this._pet.GetComponent<AI>()._readyToGetExp = true;

                            // Destroy takes effect at the end of the frame, so the _rex reads
                            // above are fine, but nothing later in the game can use these
                            // components.
                            Destroy(this._pet.GetComponent<_rex>());
                            Destroy(this._pet.GetComponent<ObjectScript>());

                            this._pet.GetComponent<AI>()._start01();
                            // The pet's box collider becomes a trigger and its new rigidbody is
                            // kinematic without gravity, so it does not push or get pushed by the
                            // player.
                            this._pet.GetComponent<BoxCollider>().isTrigger = true;
                            this._pet.layer = LayerMask.NameToLayer("Default");
                            this._pet.AddComponent<Rigidbody>();
                            this._pet.GetComponent<Rigidbody>().mass = 100;
                            this._pet.GetComponent<Rigidbody>().useGravity = false;
                            this._pet.GetComponent<Rigidbody>().isKinematic = true;

                            //Create Holder Card for Gear
                            GameObject itemObject = Instantiate(InventoryManager.Instance.itemObject);
                            itemObject.AddComponent<ItemScript>();

                            ItemScript itemScript = itemObject.GetComponent<ItemScript>();
                            itemScript.Item = InventoryManager.Instance.ItemContainer.Pets.Find(x => x.ItemName == _spawningScript.instance._animals[i]._Name);
                            _inventory.GetComponent<Inventory_Script>().SaveInventory();

                            _equipmentScript.Instance._equipmentSlots[14].gameObject.AddComponent<_uniqueItem>();
                            _setPet();
                            int _lev = 1;
                            Debug.Log(_vit);
                            // Starting HP uses level 1 added to vitality. Example: HP coefficient
                            // 10, vitality 8, per-level 5 gives 10 × 9 + 5 × 1 = 95.
                            int _HP = (int)((_statFormula.instance._maxHpAtt * (_vit + _lev)) + (_statFormula.instance._maxHpLv * _lev));
                            _equipmentScript.Instance._equipmentSlots[14].gameObject.GetComponent<_uniqueItem>()._strength = _str;
                            _equipmentScript.Instance._equipmentSlots[14].gameObject.GetComponent<_uniqueItem>()._quickness = _qui;
                            _equipmentScript.Instance._equipmentSlots[14].gameObject.GetComponent<_uniqueItem>()._vitality = _vit;
                            _equipmentScript.Instance._equipmentSlots[14].gameObject.GetComponent<_uniqueItem>()._toughness = _tou;
                            _equipmentScript.Instance._equipmentSlots[14].gameObject.GetComponent<_uniqueItem>()._reflexes = _ref;
                            _equipmentScript.Instance._equipmentSlots[14].gameObject.GetComponent<_uniqueItem>()._rage = _rag;
                            _equipmentScript.Instance._equipmentSlots[14].gameObject.GetComponent<_uniqueItem>()._expertise = _exp;

                            _equipmentScript.Instance._equipmentSlots[14].gameObject.GetComponent<_uniqueItem>()._cardName = _spawningScript.instance._animals[i]._Name;
                            _itemsPopUpController.instance.SetTamingCard(_spawningScript.instance._animals[i]._Name);
                            // The displayed pet name is Baby followed by the card name with the
                            // text Card removed.
                            _equipmentScript.Instance._equipmentSlots[14].gameObject.GetComponent<_uniqueItem>()._gameName = "Baby " + _equipmentScript.Instance._equipmentSlots[14].gameObject.GetComponent<_uniqueItem>()._cardName.Replace("Card", string.Empty);
                            _equipmentScript.Instance._equipmentSlots[14].gameObject.GetComponent<_uniqueItem>()._exp = 0;
                            _equipmentScript.Instance._equipmentSlots[14].gameObject.GetComponent<_uniqueItem>()._currentHp = _HP;
                            _equipmentScript.Instance._equipmentSlots[14].AddItem(itemScript);
                            _equipmentScript.Instance.CalcStats();
                            _equipmentScript.Instance.SaveInventory();
                            Destroy(itemObject);
                            break;
                        }
                    }
                }
                else
                {
                    _itemsPopUpController.instance._failureTaming.transform.position = new Vector3(_attackTarget.transform.position.x, _attackTarget.transform.position.y + 1f, _attackTarget.transform.position.z);
                    _itemsPopUpController.instance._failureTaming.SetActive(true);
                }
                // Only one item is used up per attempt, because the loop ends after the first
                // matching slot.
                break;
            }
        }
    }

	/// <summary>
	/// Starts the taming bar after three checks: pet slot 14 must be empty, no other animal may be
	/// within 3 units of the target, and the target must not be aggravated. It then faces the
	/// target, locks movement, resets the bar and stores the item name and chance for
	/// _tamingAttempt.
	/// </summary>
	public void _startTaming(string _tamingItem, float _tamingRate)
    {
        if(!_equipmentScript.Instance._equipmentSlots[14].IsEmpty)
        {
            _errorScript.instance._sendError("You need a clear pet slot in the equipement panel");
            return;
        }
        float _dist = 3f;
        for (int i = 0; i< _enemiesData.Count; i++)
        {
            if(_enemiesData[i].GetComponent<_rex>() != null)
            {
                if(Vector3.Distance(_attackTarget.transform.position, _enemiesData[i].transform.position) < _dist)
                {
                    // Distance exactly 0 identifies the target itself in the list, so only other
                    // animals trigger the isolation error.
                    if(Vector3.Distance(_attackTarget.transform.position, _enemiesData[i].transform.position) != 0)
                    {
                        _errorScript.instance._sendError("animal needs to be isolated to start taming");
                        return;
                    }
                }
            }
        }

        if(_attackTarget.GetComponent<_rex>()._isAggravated)
        {
            _errorScript.instance._sendError("cannot tame a hostile animal");
            return;
        }

        transform.LookAt(_attackTarget.transform);
        Quaternion rot = transform.rotation;
        rot.eulerAngles = new Vector3(0.0f, rot.eulerAngles.y, rot.eulerAngles.z);
        transform.rotation = rot;

        _freeToMove = false;
        _tamingFill.fillAmount = 0f;
        _usedTamingItem = _tamingItem;

        _tamingNeeded = true;
        _tamingTAB.SetActive(true);
        _tamingChance = _tamingRate;
        _tamePercentage.text = "0%";
    }

    public GameObject _unitPanelTab;
    /// <summary>
    /// Trailing bar behind the health slider that drains toward the slider after damage; _lerpSpeed
    /// is the fraction of the gap closed each physics step.
    /// </summary>
    public Image _lerpLayer;
    public float _lerpSpeed;
    public bool _lerpNeeded;
    private Coroutine _routine;
    public GameObject _tamingTAB;

    public string _usedTamingItem;
    public float _tamingChance;
    public Text _tamePercentage;
    public Image _tamingFill;
    /// <summary>
    /// Seconds for the taming bar to fill from empty.
    /// </summary>
    public float _tamingSpeed;

    public float _perValue;

    /// <summary>
    /// Set on death; FixedUpdate and DecreaseHealth do nothing while it is true.
    /// </summary>
    public bool _inactive;
    public bool _usingDeath;

    /// <summary>
    /// Revives the pet at one fifth of its max HP (max 250 gives 50). It removes one Herbs item if
    /// there is one, but proceeds without it. It faces the pet, refreshes every pet HP display and
    /// the saved card HP, enables the pet commands and saves equipment.
    /// </summary>
    public void _ressurectPet()
    {
        _pet.GetComponent<AI>()._readyToGetExp = true;
        for (int j = 0; j < _inventory.GetComponent<Inventory_Script>().inventorySlots.Length; j++)
        {
            if ((!_inventory.GetComponent<Inventory_Script>().inventorySlots[j].IsEmpty) && (_inventory.GetComponent<Inventory_Script>().inventorySlots[j].CurrentItem.Item.ItemName == "Herbs"))
            {
                _inventory.GetComponent<Inventory_Script>().inventorySlots[j].RemoveItem();
                break;
            }
        }
        Inventory_Script.Instance._actionsCheck();

        transform.LookAt(_pet.transform);
        Quaternion rot = transform.rotation;
        rot.eulerAngles = new Vector3(0.0f, rot.eulerAngles.y, rot.eulerAngles.z);
        transform.rotation = rot;

        _pet.GetComponent<AI>()._animator.SetBool("Death", false);
        _pet.GetComponent<AI>()._animator.Play("_idle", 0, 1f);
        _pet.GetComponent<AI>()._currentUnitHealth = _pet.GetComponent<AI>()._maxHp / 5;

        _petScript.instance._hpSlider.value = _pet.GetComponent<AI>()._currentUnitHealth / _pet.GetComponent<AI>()._maxHp;
        _petScript.instance._hpBarPanel.fillAmount = _pet.GetComponent<AI>()._currentUnitHealth / _pet.GetComponent<AI>()._maxHp;
        _petScript.instance._fillHp.fillAmount = _pet.GetComponent<AI>()._currentUnitHealth / _pet.GetComponent<AI>()._maxHp;
        _petScript.instance._currentHp = _pet.GetComponent<AI>()._currentUnitHealth;

        _petScript.instance._panelHp.text = "HP " + (_pet.GetComponent<AI>()._currentUnitHealth).ToString("0") + " / " + (_pet.GetComponent<AI>()._maxHp).ToString("0");
        _petScript.instance._healthText.text = "HP " + (_pet.GetComponent<AI>()._currentUnitHealth).ToString("0") + " / " + (_pet.GetComponent<AI>()._maxHp).ToString("0");

        _equipmentScript.Instance._equipmentSlots[14].gameObject.GetComponent<_uniqueItem>()._currentHp = (int)_pet.GetComponent<AI>()._currentUnitHealth;

        _setPet();
        _equipmentScript.Instance.SaveInventory();
    }

	/// <summary>
	/// Pet commands forward to the pet's AI. _pet must already be set, and attack also needs a
	/// selected target.
	/// </summary>
	public void _petFollow()
	{
        _pet.GetComponent<AI>()._followClick();
    }

    public void _petAttack()
    {
        if (_attackTarget != null)
            _pet.GetComponent<AI>()._attack();
    }

    public void _petStop()
    {
        _pet.GetComponent<AI>()._stop();
    }

    /// <summary>
    /// Brings the pet out. A dead pet (HP 0 or less) is placed 1 unit from the player at a random
    /// angle, shown and put back into its shut-down state. A living pet is placed _callingDistance
    /// away at height 0.31, marked as summoning, and told to follow. The summon button is disabled
    /// meanwhile.
    /// </summary>
    public void _petCall()
    {
        _pet.GetComponent<AI>()._readyToGetExp = true;
        if (_pet.GetComponent<AI>()._currentUnitHealth <= 0)
        {
            // (sin a, 0, cos a) is a unit vector for a random angle a, so subtracting it times a
            // distance places the pet on a circle around the player.
            float angle = UnityEngine.Random.Range(0.0f, 2.0f * Mathf.PI);
            Vector3 pos = new Vector3(Mathf.Sin(angle), 0, Mathf.Cos(angle));
            pos *= 1.0f;
            _pet.transform.position = gameObject.transform.position - pos;
            _pet.SetActive(true);
            _pet.GetComponent<AI>()._shutDown();
        }
        else
        {
            _petScript.instance._summonBtn.GetComponent<Image>().color = Color.gray;
            _petScript.instance._summonBtn.GetComponent<Button>().enabled = false;

            float angle = UnityEngine.Random.Range(0.0f, 2.0f * Mathf.PI);
            Vector3 pos = new Vector3(Mathf.Sin(angle), 0, Mathf.Cos(angle));
            pos *= _callingDistance;
            Vector3 newPos = new Vector3(gameObject.transform.position.x, 0.31f, gameObject.transform.position.z);
            _pet.transform.position = newPos - pos;
            _pet.GetComponent<AI>()._summon = true;
            _pet.SetActive(true);
            _petFollow();
        }
    }

    /// <summary>
    /// Recalls the pet: stops its experience, greys and disables all five pet buttons, and sends an
    /// active pet to a random point on the calling circle. If the pet is not active, summon is
    /// re-enabled immediately.
    /// </summary>
    public void _recallPet()
    {
        _pet.GetComponent<AI>()._readyToGetExp = false;
        _petScript.instance._attackBtn.GetComponent<Image>().color = Color.gray;
        _petScript.instance._attackBtn.GetComponent<Button>().enabled = false;

        _petScript.instance._followBtn.GetComponent<Image>().color = Color.gray;
        _petScript.instance._followBtn.GetComponent<Button>().enabled = false;

        _petScript.instance._stopBtn.GetComponent<Image>().color = Color.gray;
        _petScript.instance._stopBtn.GetComponent<Button>().enabled = false;

        _petScript.instance._recallBtn.GetComponent<Image>().color = Color.gray;
        _petScript.instance._recallBtn.GetComponent<Button>().enabled = false;

        _petScript.instance._summonBtn.GetComponent<Image>().color = Color.gray;
        _petScript.instance._summonBtn.GetComponent<Button>().enabled = false;

        if (_pet.activeSelf)
        {
            float angle = UnityEngine.Random.Range(0.0f, 2.0f * Mathf.PI);
            Vector3 pos = new Vector3(Mathf.Sin(angle), 0, Mathf.Cos(angle));
            pos *= _callingDistance;

            Vector3 newPos = new Vector3(gameObject.transform.position.x, 0.31f, gameObject.transform.position.z);
            _pet.GetComponent<AI>()._recall(newPos - pos);
        }
        else
        {
            _petScript.instance._summonBtn.GetComponent<Image>().color = Color.white;
            _petScript.instance._summonBtn.GetComponent<Button>().enabled = true;
        }
    }

	/// <summary>
	/// Enables the pet attack button only when a target exists and the pet is active and not
	/// summoning. With no target the button is greyed and disabled. A selected target is passed to
	/// the pet's AI regardless.
	/// </summary>
	public void _setAttackAvail()
	{
        if (_attackTarget == null)
        {
            if(_pet != null)
            {
                _petScript.instance._attackBtn.GetComponent<Image>().color = Color.gray;
                _petScript.instance._attackBtn.GetComponent<Button>().enabled = false;
            }

            
            return;
        }

        if (_pet != null)
        {
            _pet.GetComponent<AI>()._attackTarget = _attackTarget.gameObject;
        }

        if(_petScript.instance != null)
        {
            if (_pet != null)
            {
                if (!_pet.GetComponent<AI>()._summon)
                {
                    if(_pet.activeSelf)
                    {
                        _petScript.instance._attackBtn.GetComponent<Image>().color = Color.white;
                        _petScript.instance._attackBtn.GetComponent<Button>().enabled = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Enables the attack, follow, stop and recall buttons; the summon button is left as it is.
    /// </summary>
    public void _setPet()
    {
        _petScript.instance._attackBtn.GetComponent<Image>().color = Color.white;
        _petScript.instance._attackBtn.GetComponent<Button>().enabled = true;

        _petScript.instance._followBtn.GetComponent<Image>().color = Color.white;
        _petScript.instance._followBtn.GetComponent<Button>().enabled = true;

        _petScript.instance._stopBtn.GetComponent<Image>().color = Color.white;
        _petScript.instance._stopBtn.GetComponent<Button>().enabled = true;

        _petScript.instance._recallBtn.GetComponent<Image>().color = Color.white;
        _petScript.instance._recallBtn.GetComponent<Button>().enabled = true;
    }

    /// <summary>
    /// Footstep handler choosing the land or water sound from _onLand.
    /// </summary>
    public void _step()
    {
        if (_onLand)
        {
            _walkingSounds.instance._playLand();
            return;
        }

        _walkingSounds.instance._playWater();
    }

    /// <summary>
    /// Forwards a camera shake to the CameraController on _cameraGO.
    /// </summary>
    public void _shakeCamera()
    {
        _cameraGO.GetComponent<CameraController>()._shakeCamera();
    }

    /// <summary>
    /// Sends a separation error if any other tracked enemy, with or without _rex, is within
    /// _tamingDistance of the target. It only reports; it returns nothing and changes no state.
    /// </summary>
    public void _checkTamingTarget() 
    {
        for (int i = 0; i < _enemiesData.Count; i++)
        {
            if (_enemiesData[i] != _attackTarget && Vector3.Distance(_enemiesData[i].transform.position, _attackTarget.transform.position) < _tamingDistance)
            {
                _errorScript.instance._sendError("Animal needs to be seperated from the group");
                break;
            }
        }
    }

    /// <summary>
    /// Button Test Functions
    /// </summary>
    public void _getWoodTest01()
    {
        // Each button method here grants the item named in _inputField from one item list using
        // the temporary-object pattern. A name not found leaves the ItemScript's Item null.
        GameObject itemObject = Instantiate(InventoryManager.Instance.itemObject);
        itemObject.AddComponent<ItemScript>();

        ItemScript itemScript = itemObject.GetComponent<ItemScript>();
        itemScript.Item = InventoryManager.Instance.ItemContainer.Resources.Find(x => x.ItemName == _inputField.text);
        DeluxeInventory.AddItem(itemScript);
        Destroy(itemObject);
    }

    public void _getWeaponTest02()
    {
        GameObject itemObject = Instantiate(InventoryManager.Instance.itemObject);
        itemObject.AddComponent<ItemScript>();

        ItemScript itemScript = itemObject.GetComponent<ItemScript>();
        itemScript.Item = InventoryManager.Instance.ItemContainer.Weapons.Find(x => x.ItemName == _inputField.text);
        DeluxeInventory.AddItem(itemScript);
        Destroy(itemObject);

    }
    public void _getToolTest03()
    {
        GameObject itemObject = Instantiate(InventoryManager.Instance.itemObject);
        itemObject.AddComponent<ItemScript>();

        ItemScript itemScript = itemObject.GetComponent<ItemScript>();
        itemScript.Item = InventoryManager.Instance.ItemContainer.Tools.Find(x => x.ItemName == _inputField.text);
        DeluxeInventory.AddItem(itemScript);
        Destroy(itemObject);
    }

    public void _getGenToolTest04()
    {
        GameObject itemObject = Instantiate(InventoryManager.Instance.itemObject);
        itemObject.AddComponent<ItemScript>();

        ItemScript itemScript = itemObject.GetComponent<ItemScript>();
        itemScript.Item = InventoryManager.Instance.ItemContainer.GeneralTools.Find(x => x.ItemName == _inputField.text);
        DeluxeInventory.AddItem(itemScript);
        Destroy(itemObject);
    }
    public void _getEquipmentTest()
	{
        GameObject itemObject = Instantiate(InventoryManager.Instance.itemObject);
        itemObject.AddComponent<ItemScript>();

        ItemScript itemScript = itemObject.GetComponent<ItemScript>();
        itemScript.Item = InventoryManager.Instance.ItemContainer.Equipment.Find(x => x.ItemName == _inputField.text);
        DeluxeInventory.AddItem(itemScript);
        Destroy(itemObject);
    }
	

	public void _getWeaponPart()
	{
        GameObject itemObject = Instantiate(InventoryManager.Instance.itemObject);
        itemObject.AddComponent<ItemScript>();

        ItemScript itemScript = itemObject.GetComponent<ItemScript>();
        itemScript.Item = InventoryManager.Instance.ItemContainer.WeaponParts.Find(x => x.ItemName == _inputField.text);
        DeluxeInventory.AddItem(itemScript);
        Destroy(itemObject);
    }

    public void _getToolPart()
    {
        GameObject itemObject = Instantiate(InventoryManager.Instance.itemObject);
        itemObject.AddComponent<ItemScript>();

        ItemScript itemScript = itemObject.GetComponent<ItemScript>();
        itemScript.Item = InventoryManager.Instance.ItemContainer.ToolParts.Find(x => x.ItemName == _inputField.text);
        DeluxeInventory.AddItem(itemScript);
        Destroy(itemObject);
    }

    public void _getGenToolPart()
    {
        GameObject itemObject = Instantiate(InventoryManager.Instance.itemObject);
        itemObject.AddComponent<ItemScript>();

        ItemScript itemScript = itemObject.GetComponent<ItemScript>();
        itemScript.Item = InventoryManager.Instance.ItemContainer.GeneralToolParts.Find(x => x.ItemName == _inputField.text);
        DeluxeInventory.AddItem(itemScript);
        Destroy(itemObject);
    }

    public void _getOther()
    {
        GameObject itemObject = Instantiate(InventoryManager.Instance.itemObject);
        itemObject.AddComponent<ItemScript>();

        ItemScript itemScript = itemObject.GetComponent<ItemScript>();
        itemScript.Item = InventoryManager.Instance.ItemContainer.Others.Find(x => x.ItemName == _inputField.text);
        DeluxeInventory.AddItem(itemScript);
        Destroy(itemObject);
    }

    public void _getConsumable()
    {
        GameObject itemObject = Instantiate(InventoryManager.Instance.itemObject);
        itemObject.AddComponent<ItemScript>();

        ItemScript itemScript = itemObject.GetComponent<ItemScript>();
        itemScript.Item = InventoryManager.Instance.ItemContainer.Consumables.Find(x => x.ItemName == _inputField.text);
        DeluxeInventory.AddItem(itemScript);
        Destroy(itemObject);
    }

    
    /// <summary>
    /// True only when the inventory holds both an Iron Pyrite slot and a Flint slot; the second
    /// scan restarts from the first slot for each pyrite slot found.
    /// </summary>
    public bool _checkforIronpyrite()
    {
        for (int j = 0; j < _inventory.GetComponent<Inventory_Script>().inventorySlots.Length; j++)
        {
            if (!_inventory.GetComponent<Inventory_Script>().inventorySlots[j].IsEmpty)
            {
                if (_inventory.GetComponent<Inventory_Script>().inventorySlots[j].CurrentItem.Item.ItemName == "Iron Pyrite")
                {
                    for (int z = 0; z < _inventory.GetComponent<Inventory_Script>().inventorySlots.Length; z++)
                    {
                        if (!_inventory.GetComponent<Inventory_Script>().inventorySlots[z].IsEmpty)
                        {
                            if (_inventory.GetComponent<Inventory_Script>().inventorySlots[z].CurrentItem.Item.ItemName == "Flint")
                            {
                                return true;
                            }
                        }

                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// True when any slot holds an item named exactly Fire Plow; the hand drill and bow drill
    /// checks below work the same way.
    /// </summary>
    public bool _checkforFirePlow()
    {
        for (int j = 0; j < _inventory.GetComponent<Inventory_Script>().inventorySlots.Length; j++)
        {
            if (!_inventory.GetComponent<Inventory_Script>().inventorySlots[j].IsEmpty)
            {
                if (_inventory.GetComponent<Inventory_Script>().inventorySlots[j].CurrentItem.Item.ItemName == "Fire Plow")
                {
                    return true;
                }
            }
        }
        return false;
    }

    public bool _checkforHandDrill()
    {
        for (int j = 0; j < _inventory.GetComponent<Inventory_Script>().inventorySlots.Length; j++)
        {
            if (!_inventory.GetComponent<Inventory_Script>().inventorySlots[j].IsEmpty)
            {
                if (_inventory.GetComponent<Inventory_Script>().inventorySlots[j].CurrentItem.Item.ItemName == "Hand Drill")
                {
                    return true;
                }
            }
        }
        return false;
    }

    public bool _checkforBowDrill()
    {
        for (int j = 0; j < _inventory.GetComponent<Inventory_Script>().inventorySlots.Length; j++)
        {
            if (!_inventory.GetComponent<Inventory_Script>().inventorySlots[j].IsEmpty)
            {
                if (_inventory.GetComponent<Inventory_Script>().inventorySlots[j].CurrentItem.Item.ItemName == "Bow Drill")
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Serializable so drop tables show in the Inspector. _itemOdds is a percent in
    /// CalculateResource, _tryGetItem and _skinItem, and _getItem scales it by 10 for its 0–999
    /// roll.
    /// </summary>
    [Serializable]
    public class _Object
    {
        public int _itemOdds;
        public string _ItemName;
        public string _animationType;

        public _Object(int _itemodds, string _Itemname, string _animationtype)
        {
            _itemOdds = _itemodds;
            _ItemName = _Itemname;
            _animationType = _animationtype;
        }
    }
}
