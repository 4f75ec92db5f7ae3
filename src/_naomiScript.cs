/*
 * Tracks a unit's health and timed status effects and mirrors them on a UI panel: the player's
 * tagged tab, or a pooled hostile tab fetched after a short delay. Damage and healing update the
 * health text and slider at once, while FixedUpdate eases a trailing lerp image toward the slider
 * and applies a per-step health change from active effects. _passEffect starts an _applyEffect
 * coroutine that records the effect in _currentstatus, adds its amount to a bonus sum and changes
 * movement speed, then reverses all of this after the effect's duration. _stopCoroutine does the
 * same reversal when an effect is cut short. After each change, CalculateEffects turns the bonus
 * difference into a per-step amount and a cursor count, and CalculateColor tints the health fill
 * by the highest-priority active effect.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class _naomiScript : MonoBehaviour
{

	/// <summary>
	/// True only for a unit set up through _setPlayer; it decides which component _setPuppetSpeed
	/// drives.
	/// </summary>
	bool _playerPuppet;
	public string _unitName;
	public float _unitMaxHealth;
	public Image _unitImage;
	public Sprite _unitSprite;
	public Text _unitNameText;
	public Text _unitLvText;
	public Text _unitHealthText;
	public float _currentUnitHealth;
	public Slider _unitHealthSlider;
	public Image _sliderFill;
	public Color _fillColor;
	/// <summary>
	/// Sums of active effects' _effectAmount times ten, split by _effectType (0 goes to the
	/// negative sum); CalculateColor zeroes both when no effect remains.
	/// </summary>
	public float _positiveBonus;
	public float _negativeBonus;
	public bool _underEffects;
	/// <summary>
	/// Health added on each FixedUpdate step while _underEffects is set; for example, -2 removes 2
	/// health every physics step.
	/// </summary>
	public float _effectsAmount;
	public GameObject _unitPanelTab;
	public Image _lerpLayer;
	public float _lerpSpeed;
	public bool _lerpNeeded;
	Coroutine _routine;

	[System.Serializable]
	public class _currentStatus
	{

		public Coroutine _Routine;
		public string Effect;
		public int Priority;
		public Color EffectColour;
		public float _movSpeed;

		public _currentStatus (Coroutine _routine, string effect, int priority, Color effectColour, float movspeed)
		{
			Effect = effect;
			Priority = priority;
			EffectColour = effectColour;
			_Routine = _routine;
			_movSpeed = movspeed;
		}
	}

	/// <summary>
	/// Active effects in the order they were applied; lookups match names by substring and act on
	/// the first entry that contains the searched text.
	/// </summary>
	public List<_currentStatus> _currentstatus = new List<_currentStatus> ();

	public List<GameObject> Data = new List<GameObject> ();
	/// <summary>
	/// _applyEffect finds its own handle in this list through the list's length at its start, so
	/// entries must only ever be appended.
	/// </summary>
	public List<Coroutine> Coroutines = new List<Coroutine> ();



	void Start ()
	{
		// Only a unit named "_player" binds to the tagged player tab at once; every other unit
		// waits in _waitSet for a pooled hostile tab.
		if (_unitName != "_player") {
			StartCoroutine ("_waitSet");
		} else {
			_setPlayer ();
		}
	}

	void _setPlayer ()
	{
		_playerPuppet = true;
		_unitPanelTab = GameObject.FindGameObjectWithTag ("_playerTab");
		_unitHealthSlider = _unitPanelTab.GetComponentInChildren<Slider> ();
		// The indexes depend on hierarchy order, since GetComponentsInChildren returns components
		// depth-first: texts 0 to 2 must be name, level and health, and images 6 and 7 the lerp
		// layer and the fill.
		Text[] _text = _unitPanelTab.GetComponentsInChildren<Text> ();
		_unitNameText = _text [0];
		_unitLvText = _text [1];
		_unitHealthText = _text [2];
		_unitImage = _unitPanelTab.GetComponentInChildren<Image> ();
		Image[] _image = _unitPanelTab.GetComponentsInChildren<Image> ();
		_lerpLayer = _image [6];
		_sliderFill = _image [7];
		// The untinted fill colour is kept so that CalculateColor can restore it when no effect is
		// active.
		_fillColor = _sliderFill.color;
	}

	public IEnumerator _waitSet ()
	{

		yield return new WaitForSeconds (0.3f);

		_unitPanelTab = _hostilePanel.instance.GetPooledObject ();
		_unitPanelTab.name = _unitName;
		_unitHealthSlider = _unitPanelTab.GetComponentInChildren<Slider> ();
		Text[] _text = _unitPanelTab.GetComponentsInChildren<Text> ();
		_unitNameText = _text [0];
		_unitLvText = _text [1];
		_unitHealthText = _text [2];
		_unitImage = _unitPanelTab.GetComponentInChildren<Image> ();
		Image[] _image = _unitPanelTab.GetComponentsInChildren<Image> ();
		// Here the image order is shifted by one against the player tab: 5 is the lerp layer, 6
		// the fill, and 2 the portrait that receives _unitSprite.
		_lerpLayer = _image [5];
		_sliderFill = _image [6];
		_fillColor = _sliderFill.color;
		_image [2].sprite = _unitSprite;
		// Level and maximum health come from the _rex component on the same object, so a hostile
		// unit needs one.
		_unitLvText.text = gameObject.GetComponent<_rex> ()._lv.ToString ();
		_unitHealthText.text = gameObject.GetComponent<_rex> ()._maxHp.ToString ();
	}

	public void _setCursorsLEFT ()
	{
		GameObject _cursor = _unitPanelTab.GetComponent<_hostileCursorScript> ().GetPooledObjectLEFT ();
		if (_cursor != null) {
			_cursor.SetActive (true);
		}
	}

	public void _setCursorsRIGHT ()
	{
		GameObject _cursor = _unitPanelTab.GetComponent<_hostileCursorScript> ().GetPooledObjectRIGHT ();
		if (_cursor != null) {
			_cursor.SetActive (true);
		}
	}

	public void _reset ()
	{
		_unitPanelTab.GetComponent<_hostileCursorScript> ()._reset ();
	}


	void FixedUpdate ()
	{
		// Effect ticks run once per physics step, so their rate follows the fixed timestep rather
		// than the frame rate.
		if (_underEffects) {
			if (_effectsAmount > 0f && _currentUnitHealth <= _unitMaxHealth) {
				_currentUnitHealth = _currentUnitHealth + _effectsAmount;
				if (_currentUnitHealth > _unitMaxHealth) {
					_currentUnitHealth = _unitMaxHealth;
				}
				_unitHealthText.text = "HP " + _currentUnitHealth.ToString ("0") + " / " + _unitMaxHealth.ToString ("0");
				// The layer is set to the old slider value before the slider moves, so it shows
				// the chunk that changed.
				_lerpLayer.fillAmount = _unitHealthSlider.value;
				_unitHealthSlider.value = (_currentUnitHealth / _unitMaxHealth);
			}
			// Draining has no floor: it applies while health is zero or more, so health can end
			// one step below zero before this branch stops.
			if (_effectsAmount < 0f && _currentUnitHealth >= 0f) {
				_currentUnitHealth = _currentUnitHealth + _effectsAmount;
				_unitHealthText.text = "HP " + _currentUnitHealth.ToString ("0") + " / " + _unitMaxHealth.ToString ("0");
				_lerpLayer.fillAmount = _unitHealthSlider.value;
				_unitHealthSlider.value = (_currentUnitHealth / _unitMaxHealth);
			}

			if (!_lerpNeeded) {
				_lerpLayer.fillAmount = _unitHealthSlider.value;
			}
		}

		if (_lerpNeeded) {
			_lerpLayer.enabled = true;
			// Moves the layer by a _lerpSpeed fraction of the remaining gap on each step; with
			// speed 0.1, fill 0.8 and slider 0.5, the next fill is 0.77.
			_lerpLayer.fillAmount = Mathf.Lerp (_lerpLayer.fillAmount, _unitHealthSlider.value, _lerpSpeed);
			// The animation ends once the layer is within 0.001 above the slider; if health rose,
			// the layer already sits below the slider and hides on the first step.
			if (_lerpLayer.fillAmount < _unitHealthSlider.value + 0.001f) {
				_lerpNeeded = false;
				_lerpLayer.enabled = false;
			}
		}
	}

	public void DecreaseHealth (int dmg)
	{
		// Negative damage is ignored rather than treated as healing; zero damage still restarts
		// the lerp.
		if (dmg < 0) {
			return;
		}

		_currentUnitHealth -= dmg;
		_unitHealthText.text = "HP " + _currentUnitHealth.ToString ("0") + " / " + _unitMaxHealth.ToString ("0");
		// The slider shows the health fraction; for example, 30 of 120 gives 0.25.
		_unitHealthSlider.value = (_currentUnitHealth / _unitMaxHealth);

		_lerpNeeded = true;
	}

	public void IncreaseHealth (int heal)
	{

		_currentUnitHealth += heal;

		if (_currentUnitHealth > _unitMaxHealth) {
			_currentUnitHealth = _unitMaxHealth;
		}

		_unitHealthText.text = "HP " + _currentUnitHealth.ToString ("0") + " / " + _unitMaxHealth.ToString ("0");
		_unitHealthSlider.value = (_currentUnitHealth / _unitMaxHealth);
		_lerpNeeded = true;
	}


	public void _stopCondition (string _type)
	{
		for (int i = 0; i < _currentstatus.Count; i++) {
			if (_currentstatus [i].Effect.Contains (_type)) {
				_stopCoroutine (_currentstatus [i]._Routine, _currentstatus [i].Effect);
				break;
			}
		}
	}

	public void  _stopCoroutine (Coroutine _routine, string _typeString)
	{
		int value = 0;
		// A stopped coroutine never reaches the tail of _applyEffect, so the rest of this method
		// does that tail's reversal instead.
		StopCoroutine (_routine);
		// If no definition name contains the string, value stays 0 and the first definition is
		// used.
		for (int i = 0; i < _harperScript.instance._effects.Count; i++) {
			if (_harperScript.instance._effects [i]._effectName.Contains (_typeString)) {
				value = i;
				break;
			}
		}

		RemoveColor (_harperScript.instance._effects [value]._effectName, _harperScript.instance._effects [value]._effectPriority, _harperScript.instance._effects [value]._effectColor);
		// Movement is restored by applying the negated _refM; for example, -2 applied at the start
		// is cancelled by +2.
		if (_harperScript.instance._effects [value]._refM != 0) {
			float _movSpeed = _harperScript.instance._effects [value]._refM;
			_movSpeed *= -1;
			_setPuppetSpeed (_movSpeed);
		}

		if (_harperScript.instance._effects [value]._effectType == 0) {
			_negativeBonus -= _harperScript.instance._effects [value]._effectAmount * 10;
		} else {
			_positiveBonus -= _harperScript.instance._effects [value]._effectAmount * 10;
		}
		CalculateEffects ();
		CalculateColor ();
		_unitPanelTab.GetComponent<_effectsController> ()._killEffect (_harperScript.instance._effects [value]._effectName);
	}

	public void _passEffect (int _type)
	{
		bool _conditionActive = false;
		string _stringcondition = _harperScript.instance._effects [_type]._effectName;

		for (int i = 0; i < _currentstatus.Count; i++) {
			if (_currentstatus [i].Effect.Contains (_stringcondition)) {
				_conditionActive = true;
				break;
			}
		}

		// A running effect with the same name is stopped and reversed first, so one name never
		// stacks; after that, both branches start the new coroutine in the same way.
		if (_conditionActive) {
			_stopCondition (_stringcondition);
			Coroutine _startcoroutine = StartCoroutine (_applyEffect (_type));
			Coroutines.Add (_startcoroutine);
			_routine = _startcoroutine;
		} else {
			Coroutine _startcoroutine = StartCoroutine (_applyEffect (_type));
			Coroutines.Add (_startcoroutine);
			_routine = _startcoroutine;
		}			
	}

	public void _setPuppetSpeed (float _movSpeed)
	{
		if (_playerPuppet) {
			gameObject.GetComponent<Player> ()._setMovementSpeed (_movSpeed);
		} else {
			gameObject.GetComponent<_rex> ()._changeMovSpeed (_movSpeed);
		}
	}

	public IEnumerator _applyEffect (int _type)
	{
		int _index = Coroutines.Count; // where _passEffect keeps this coroutine once started
		// StartCoroutine runs this body up to the first yield before _passEffect adds the handle,
		// so the zero wait puts off the Coroutines[_index] lookup until after the Add.
		yield return new WaitForSeconds (0);
		_currentstatus.Add (new _currentStatus (Coroutines [_index], _harperScript.instance._effects [_type]._effectName, _harperScript.instance._effects [_type]._effectPriority, _harperScript.instance._effects [_type]._effectColor, _harperScript.instance._effects [_type]._refM));
		GameObject _data = _unitPanelTab.GetComponent<_effectsController> ().GetPooledObject ();
		if (_harperScript.instance._effects [_type]._refM != 0) {
			_setPuppetSpeed (_harperScript.instance._effects [_type]._refM);
		}
		_data.transform.localScale = new Vector3 (1, 1, 1);
		_data.GetComponent<ConditionScript> ().waitTime = _harperScript.instance._effects [_type]._effectDuration;
		_data.GetComponent<ConditionScript> ()._effectID = _harperScript.instance._effects [_type]._effectName;
		_data.GetComponentInChildren<Slider> ().maxValue = _harperScript.instance._effects [_type]._effectDuration;
		_data.GetComponentInChildren<Slider> ().value = _harperScript.instance._effects [_type]._effectDuration;
		_data.GetComponentInChildren<Text> ().text = _harperScript.instance._effects [_type]._effectName;
		Image[] Images = _data.GetComponentsInChildren<Image> ();
		// These indexes follow the status entry's hierarchy: image 3 takes the effect colour and
		// image 1 its sprite.
		Images [3].color = _harperScript.instance._effects [_type]._effectColor;
		Images [1].sprite = _harperScript.instance._effects [_type]._effectSprite;

		// The bonus is stored at ten times _effectAmount; 0.5 adds 5, which CalculateEffects turns
		// back into 0.5 per step and five cursors.
		if (_harperScript.instance._effects [_type]._effectType == 0) {
			_negativeBonus += _harperScript.instance._effects [_type]._effectAmount * 10;
		} else {
			_positiveBonus += _harperScript.instance._effects [_type]._effectAmount * 10;
		}

		_data.SetActive (true);
		CalculateEffects ();
		CalculateColor ();
		yield return new WaitForSeconds (_harperScript.instance._effects [_type]._effectDuration);
		RemoveColor (_harperScript.instance._effects [_type]._effectName, _harperScript.instance._effects [_type]._effectPriority, _harperScript.instance._effects [_type]._effectColor);	
		if (_harperScript.instance._effects [_type]._refM != 0) {
			float _movSpeed = _harperScript.instance._effects [_type]._refM;
			_movSpeed *= -1;
			_setPuppetSpeed (_movSpeed);
		}

		if (_harperScript.instance._effects [_type]._effectType == 0) {
			_negativeBonus -= _harperScript.instance._effects [_type]._effectAmount * 10;
		} else {
			_positiveBonus -= _harperScript.instance._effects [_type]._effectAmount * 10;
		}
		CalculateEffects ();
		CalculateColor ();
	}

	public void  RemoveColor (string _string, int _priority, Color _color)
	{
		for (int i = 0; i < _currentstatus.Count; i++) {

			if (_currentstatus [i].Effect.Contains (_string)) {
				_currentstatus.Remove (_currentstatus [i]);
				break;
			}
		}
	}

	public void  CalculateColor ()
	{
		int _priorityPlus = 0;
		int _prioritymax = (_currentstatus.Count - 1);

		// With no effects left, both bonuses are forced to zero, so no leftover sum keeps the
		// ticks running.
		if (_currentstatus.Count <= 0) {
			_sliderFill.color = _fillColor;

			_positiveBonus = 0;
			_negativeBonus = 0;
			CalculateEffects ();
		} else 
		if (_currentstatus.Count > 1) {
			for (int i = 0; i < _currentstatus.Count; i++) {
				if (i != 0) {
					// Strict comparison keeps the earliest entry when two priorities tie.
					if (_currentstatus [i].Priority > _currentstatus [_priorityPlus].Priority) {
						_priorityPlus = i;
					}
				}
			}
			_sliderFill.color = _currentstatus [_priorityPlus].EffectColour;
		} else 			
			if (_currentstatus.Count == 1) {
			_sliderFill.color = _currentstatus [_prioritymax].EffectColour;
		}

	}

	public void  CalculateEffects ()
	{
		// Cursors are cleared and then rebuilt from the current difference, so repeated calls
		// don't pile them up.
		_reset ();
		if (_positiveBonus > _negativeBonus) {
			_underEffects = true;
			// With positive 20 and negative 5, _effectsAmount becomes 1.5 and the loop shows 15
			// right cursors; a difference of 2.5 would show three.
			float Bonus = _positiveBonus - _negativeBonus;
			Bonus /= 10;
			_effectsAmount = Bonus;
			Bonus *= 10;
			for (int i = 0; i < Bonus; i++) {		
				_setCursorsRIGHT ();
			}

		}
		if (_positiveBonus < _negativeBonus) {
			_underEffects = true;
			// The two sign flips give a negative rate and a positive count: negative 30 and
			// positive 10 yield an _effectsAmount of -2 and 20 left cursors.
			float Bonus2 = _negativeBonus - _positiveBonus; 
			Bonus2 *= -1;
			Bonus2 /= 10;
			_effectsAmount = Bonus2;
			Bonus2 *= 10;
			Bonus2 *= -1;
			for (int i = 0; i < Bonus2; i++) {
				_setCursorsLEFT ();
			}

		}

		// Equal sums, including both zero, stop the ticks in FixedUpdate.
		if (_positiveBonus == _negativeBonus) {
			_underEffects = false;
			_reset ();
		}
	}
}
