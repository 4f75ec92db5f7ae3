/*
 * Plays a random footstep clip through one AudioSource: _playLand picks one of _sounds 0 to 2 and
 * _playWater one of 3 to 6, so the array needs at least seven clips.
 */
using UnityEngine;

public class _walkingSounds : MonoBehaviour {

	public static _walkingSounds instance;


	public AudioClip[] 			_sounds;

	public AudioSource 			source;

	void Awake() {
		instance = this;
	}

	void Start () 
	{
		
	}


	public void _playLand() {
		// Random.Range with int arguments excludes the upper bound, so Range(0,3) yields 0, 1 or
		// 2.
		int _randSnd = UnityEngine.Random.Range(0,3);											//-- Get A Random Land Sound...
		if ( _randSnd == 0 ) { source.PlayOneShot(_sounds[0]); }
		if ( _randSnd == 1 ) { source.PlayOneShot(_sounds[1]); }
		if ( _randSnd == 2 ) { source.PlayOneShot(_sounds[2]); }
	}

	public void _playWater() {
		int _randSnd = UnityEngine.Random.Range(0,4);											//-- Get A Random Water Sound...
		if ( _randSnd == 0 ) { source.PlayOneShot(_sounds[3]); }
		if ( _randSnd == 1 ) { source.PlayOneShot(_sounds[4]); }
		if ( _randSnd == 2 ) { source.PlayOneShot(_sounds[5]); }
		if ( _randSnd == 3 ) { source.PlayOneShot(_sounds[6]); }
	}
}
