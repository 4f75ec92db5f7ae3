/*
 * Plays a chosen clip on repeat through an AudioSource that Start adds to this object.
 */
using UnityEngine;

public class _ambienceSounds : MonoBehaviour {

    AudioSource source { get { return GetComponent<AudioSource>(); } }

    // Use this for initialization
    void Start ()
    {
        gameObject.AddComponent<AudioSource>();
    }

    public void _playAudioClip(AudioClip _selected)
    {
        source.clip = _selected;
        source.Play();
        source.loop = true;
    }
}
