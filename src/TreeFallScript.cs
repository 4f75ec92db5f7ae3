/*
 * Plays the object's AudioSource once at Start; one must be attached.
 */
using UnityEngine;

public class TreeFallScript : MonoBehaviour
{
    void Start()
    {
        AudioSource audioData = GetComponent<AudioSource>();
        audioData.Play();
    }
}
