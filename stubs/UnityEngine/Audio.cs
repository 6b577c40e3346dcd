// Stand-in for UnityEngine's audio: no sound is made. AudioSource keeps its volume, pitch and a play head that moves
// with game time while playing; the filters keep their settings.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public float pitch = 1f;
        bool playing;
        float head, since;

        public bool isPlaying { get { return playing; } }

        // The play head moves with game time at the pitch's rate (no clip ends here).
        public float time
        {
            get { return head + (playing ? (Time.time - since) * pitch : 0f); }
            set { head = value; since = Time.time; }
        }

        public void Play() { head = 0f; since = Time.time; playing = true; }
        public void Stop() { playing = false; head = 0f; }
    }

    public class AudioLowPassFilter : Behaviour
    {
        public float cutoffFrequency = 5000f;
        public float lowpassResonanceQ = 1f;
    }

    public class AudioHighPassFilter : Behaviour
    {
        public float cutoffFrequency = 5000f;
        public float highpassResonanceQ = 1f;
    }
}

namespace UnityEngine.Audio
{
    // The mixer asset that a script loads; nothing is mixed.
    public class AudioMixer : Object
    {
    }
}
