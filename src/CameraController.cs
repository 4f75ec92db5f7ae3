/*
 * On the camera: keeps its offset to the player and follows the player while _usingCamera is set;
 * _shakeCamera shakes it briefly around that place.
 */
using System.Collections;
using UnityEngine;

public class CameraController : MonoBehaviour {

	/// <summary>
	/// While this is off and no shake is running, Update re-reads the offset each frame. A camera
	/// moved by something else therefore keeps its new offset once following resumes.
	/// </summary>
	public bool _usingCamera;

	public float _shakeDuration = 0.2f;
	public float _shakeAmount = 0.1f;

	private Transform _player;
	private Vector3 _offset;
	private bool _shaking;

	void Start(){

		_player = Player.instance.transform;
		// The starting offset comes from where the camera and the player stand when Start runs.
		_offset = transform.position - _player.position;
	}

	void Update(){

		if (_usingCamera) {
			transform.position = _followPosition ();
		} else if (!_shaking) {
			_offset = transform.position - _player.position;
		}
	}

	Vector3 _followPosition(){

		return new Vector3 (_player.position.x + _offset.x, _player.position.y + _offset.y, _player.position.z + _offset.z);
	}

	public void _shakeCamera(){

		// Stopping first restarts a shake that is already running, instead of running two at once.
		StopCoroutine ("_shake");
		StartCoroutine ("_shake");
	}

	IEnumerator _shake(){

		_shaking = true;
		float _time = 0f;

		while (_time < _shakeDuration) {
			Vector3 _pos = _followPosition ();
			// Only x and y jitter, each frame, around the follow position; z stays on it.
			transform.position = new Vector3 (_pos.x + Random.Range (-_shakeAmount, _shakeAmount), _pos.y + Random.Range (-_shakeAmount, _shakeAmount), _pos.z);
			_time = _time + Time.deltaTime;
			yield return null;
		}

		// The shake ends exactly on the follow position. Clearing _shaking afterwards lets Update
		// resume tracking the offset.
		transform.position = _followPosition ();
		_shaking = false;
	}
}
