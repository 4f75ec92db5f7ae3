// Stand-in for the Unity engine, written from the game's calls (not Unity's code).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        internal AudioClip() { }
    }

    // Plays nothing; it records what would be heard.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        public bool isPlaying { get; private set; }
        public AudioClip lastPlayed;

        public void Play() { isPlaying = true; lastPlayed = clip; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip oneShot) { lastPlayed = oneShot; }

        // Called when its object becomes active, as Unity starts a playOnAwake source then.
        internal void AwakePlay()
        {
            if (enabled && playOnAwake && !(clip is null)) Play();
        }
    }
}
