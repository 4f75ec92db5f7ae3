/*
 * Plays three assigned clips in turn, with the first play five seconds after Start. Each _playSong
 * call picks a clip by _currentSong and advances it, wrapping from 2 back to 0. Within this class
 * only that one Invoke calls it.
 */
using UnityEngine;

public class _songScript : MonoBehaviour
{
    #region Public Variables
    public AudioSource _source;

    public AudioClip _clip01;
    public AudioClip _clip02;
    public AudioClip _clip03;

    private int _currentSong;
    #endregion
    private void Start()
    {
        Invoke("_playSong", 5);
    }
    public void _playSong()
    {
        if (_currentSong == 0)
        {
            _source.clip = _clip01;

            _source.Play();

            _currentSong++;
        }
        else if (_currentSong == 1)
        {
            _source.clip = _clip02;

            _source.Play();

            _currentSong++;
        }
        else if (_currentSong == 2)
        {
            _source.clip = _clip03;

            _source.Play();

            _currentSong = 0;
        }
    }
}
