/*
 * Singleton that plays short UI clips one-shot from fixed slots in _sounds: release, item back,
 * equip, tooltip and level up. It needs at least five clips, and the AudioSource that Start adds.
 */
using UnityEngine;

public class _clickSounds : MonoBehaviour {

    public AudioClip[] _sounds;
    public static _clickSounds instance;
    AudioSource source { get { return GetComponent<AudioSource>(); } }

    // Use this for initialization
    void Awake()
    {
        instance = this;
    }

    void Start () {
        gameObject.AddComponent<AudioSource>();
    }

    public void _playRelease()
    {
        source.PlayOneShot(_sounds[0]);
    }

    public void _playItemBack()
    {
        source.PlayOneShot(_sounds[1]);
    }

    public void _playEquip()
    {
        source.PlayOneShot(_sounds[2]);
    }

    public void _playTooltip()
    {
        source.PlayOneShot(_sounds[3]);
    }

    public void _playLvUp()
    {
        source.PlayOneShot(_sounds[4]);
    }
}
