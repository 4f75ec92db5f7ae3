/*
 * Adds an AudioSource at Start, looks it up again on each use, and plays the assigned clip once
 * per PlaySound call.
 */
using UnityEngine;

public class SoundScript : MonoBehaviour
{
    public AudioClip sound;
    AudioSource source { get { return GetComponent<AudioSource>(); } }

    void Start()
    {
        gameObject.AddComponent<AudioSource>();
        source.clip = sound;
        source.playOnAwake = false;
    }

    public void PlaySound()
    {
        source.PlayOneShot(sound);
    }
}
