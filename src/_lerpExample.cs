/*
 * Animates a damage overlay Image toward the health bar. Damage and heal calls update the tracked
 * HP and set a flag, and FixedUpdate lerps fillAmount toward the Player's health slider value.
 */
using UnityEngine;
using UnityEngine.UI;

public class _lerpExample : MonoBehaviour {

	public static _lerpExample instance;


	Image _lerpLayer;


	public float _speed, _calculatedDmg, _maxHealth, _currentHp;
	public bool _lerpNeeded;

	public float _actualHp;
	public GameObject _myParent;

	void Awake(){

		instance = this;

	}

	void Start () {

		_myParent = GameObject.FindGameObjectWithTag ("Player");

		_lerpLayer = GetComponent<Image> ();
	
	}
	

	void FixedUpdate () {

		if (_lerpNeeded) {
			_lerpLayer.enabled = true;

			_currentHp = _myParent.GetComponent<_naomiScript>()._unitHealthSlider.value;

			_lerpLayer.fillAmount = Mathf.Lerp (_lerpLayer.fillAmount, _currentHp, _speed);

			// Stops once the fill is within 0.001 of the target and hides the overlay; heals skip
			// the animation by setting fillAmount directly.
			if (_lerpLayer.fillAmount < _currentHp + 0.001f) {
				_lerpNeeded = false;
				_lerpLayer.enabled = false;
			}

		}
	
	}


	public void _calculateDmg(int _dmg){

		_calculatedDmg = _actualHp - _dmg;
		_currentHp = _calculatedDmg / _maxHealth;

		_lerpNeeded = true;


		_actualHp = _actualHp - _dmg;

	}

	public void _calculateHeal(int _heal){

		_calculatedDmg = _actualHp + _heal;
		_currentHp = _calculatedDmg / _maxHealth;

		_lerpNeeded = true;


		_actualHp = _actualHp + _heal;

		_lerpLayer.fillAmount = _currentHp;

	}

}
