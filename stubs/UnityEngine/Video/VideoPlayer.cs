// Stand-in for UnityEngine.Video: no picture is shown; the player keeps whether it plays.
namespace UnityEngine.Video
{
    public sealed class VideoPlayer : Behaviour
    {
        bool playing;

        public bool isPlaying { get { return playing; } }
        public void Play() { playing = true; }
    }
}
