/*
 * Countdown icon for an effect. On enable it moves to the top of its siblings and refills, then
 * drains over waitTime seconds. When empty or cancelled, it plays a pop-out animation and disables
 * itself 0.2 seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ConditionScript : MonoBehaviour {

	//used to identify the effect and its stats on pre conditions
	public string _effectID;
	//fillamount of the counter
	public Image _fill;

	//slider if effect needs to get info
	private Slider _slider;
	private Animation _animation;

	private Animation[] animations;

	private bool _wentThrough;
	public float waitTime;

	void OnEnable () 
	{
		transform.GetComponent<RectTransform> ().SetAsLastSibling ();
		_slider = GetComponentInChildren<Slider> ();
		_fill.fillAmount = 1f;
	}

	void FixedUpdate () 
	{
		_fill.fillAmount -= 1f / waitTime * Time.deltaTime;
		// fillAmount clamps at 0, so this is reached. _wentThrough stops a new pop-out from
		// starting every step during the 0.2 seconds, and the coroutine clears it so a re-enabled
		// icon can finish again.
		if (_fill.fillAmount == 0f && !_wentThrough) 
		{
			StartCoroutine ("_playCanceled");
			_wentThrough = true;
		}
	}

	public void _cancelEffect()
	{
		StartCoroutine ("_playCanceled");
	}
	private IEnumerator _playCanceled()
	{
		_animation = GetComponent<Animation> ();
		_animation.Play ("_conditionPopOut");
		yield return new WaitForSeconds (0.2f);
		_wentThrough = false;
		gameObject.SetActive (false);
	}
}
