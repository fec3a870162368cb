// Stand-in for the Unity engine's audio: there is no sound here, so an AudioSource prints one line
// for each clip it plays or pauses. An AudioClip is a named blank placeholder.
namespace UnityEngine
{
    public sealed class AudioClip : Object { }

    public sealed class AudioListener : Behaviour { }

    public static class AudioSettings
    {
        public static double dspTime { get { return Time.time; } }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;

        // Plays on Awake, like Unity's default.
        void Awake()
        {
            if (clip != null) Play();
        }

        public void Play() { Debug.Log("AudioSource play " + clip.name); }

        public void Pause() { Debug.Log("AudioSource pause " + clip.name); }

        public void PlayOneShot(AudioClip oneShot) { Debug.Log("AudioSource play once " + oneShot.name); }

        public void SetScheduledEndTime(double time) { }
    }
}
