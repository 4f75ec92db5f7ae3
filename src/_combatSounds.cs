/*
 * Plays combat clips one-shot through the assigned source field: slots 0 to 2 are hit variants, 3
 * is the crit and 4 the voice.
 */
using UnityEngine;
using System;

public class _combatSounds : MonoBehaviour {

    public AudioClip[] _sounds;
    public AudioSource source;

    // Use this for initialization
    void Start ()
    {
        gameObject.AddComponent<AudioSource>();
    }

    public void _playHit()
    {
        // Range with int bounds excludes the maximum, so _coin is 0, 1 or 2 with equal odds.
        int _coin = UnityEngine.Random.Range(0, 3);
        if(_coin == 0) { source.PlayOneShot(_sounds[0]); }
        if (_coin == 1) { source.PlayOneShot(_sounds[1]); }
        if (_coin == 2) { source.PlayOneShot(_sounds[2]); }
    }

    public void _playCrit()
    {
        source.PlayOneShot(_sounds[3]);
    }

    public void _playVoice()
    {
        source.PlayOneShot(_sounds[4]);
    }
}
