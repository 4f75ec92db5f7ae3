/*
 * Shows an error text to the player on the message object, whose _destroyMessage hides it again
 * when its animation has run.
 */
using UnityEngine;
using UnityEngine.UI;

public class _errorScript : MonoBehaviour {

	public static _errorScript instance;

	public GameObject _errorMessage;
	public Text _errorText;

	void Awake(){

		instance = this;
	}

	public void _sendError(string _text){

		_errorText.text = _text;

		// off and on again, so a new message gets its full time
		_errorMessage.SetActive (false);
		_errorMessage.SetActive (true);
	}
}
