// Stand-in for UnityEngine's audio: no sound is made. AudioSource keeps its clip, volume, pitch and a play head that moves
// with game time while playing; the filters keep their settings.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        int samplesCount, channelCount, rate;
        public float length { get { return rate > 0 ? (float)samplesCount / rate : 0f; } }
        public int channels { get { return channelCount; } }
        public int frequency { get { return rate; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samplesCount = lengthSamples, channelCount = channels, rate = frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop, playOnAwake = true;
        public int priority = 128;
        public Audio.AudioMixerGroup outputAudioMixerGroup;
        bool playing, paused;
        float head, since;
        /// <summary>The clips that PlayOneShot was asked to play.</summary>
        public readonly System.Collections.Generic.List<AudioClip> oneShots = new System.Collections.Generic.List<AudioClip>();

        public bool isPlaying
        {
            get
            {
                if (!playing || paused) return false;
                return loop || clip == null || clip.length <= 0f || time < clip.length;
            }
        }

        public float time
        {
            get
            {
                float t = head + (playing && !paused ? (Time.time - since) * pitch : 0f);
                if (clip != null && clip.length > 0f && loop) t %= clip.length;
                return t;
            }
            set { head = value; since = Time.time; }
        }

        public void Play() { head = 0f; since = Time.time; playing = true; paused = false; }
        public void Play(ulong delay) { Play(); }
        public void Stop() { playing = false; paused = false; head = 0f; }
        public void Pause() { if (playing && !paused) { head = time; paused = true; } }
        public void PlayOneShot(AudioClip c) { oneShots.Add(c); }
        public void PlayOneShot(AudioClip c, float volumeScale) { oneShots.Add(c); }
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
    using System.Collections.Generic;

    public class AudioMixerGroup : Object { public AudioMixer audioMixer; }

    // Keeps the exposed parameters that are set on it.
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        public AudioMixerGroup outputAudioMixerGroup;
        public bool SetFloat(string name, float value) { parameters[name] = value; return true; }
        public bool GetFloat(string name, out float value) { return parameters.TryGetValue(name, out value); }
    }
}
