// Stand-in for UnityEngine.Video: no picture is shown; the player keeps its clip and whether it plays.
namespace UnityEngine.Video
{
    public enum VideoRenderMode { CameraFarPlane, CameraNearPlane, RenderTexture, MaterialOverride, APIOnly }
    public enum VideoSource { VideoClip, Url }

    public sealed class VideoClip : Object
    {
        public double length;
        public ulong frameCount;
        public double frameRate = 30;
    }

    public sealed class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public VideoClip clip;
        public string url;
        public VideoSource source;
        public VideoRenderMode renderMode;
        public RenderTexture targetTexture;
        public bool playOnAwake = true, isLooping;
        public double time;
        public long frame;
        bool playing, prepared;
        public event EventHandler loopPointReached, prepareCompleted, started;

        public bool isPlaying { get { return playing; } }
        public void Play() { prepared = true; playing = true; started?.Invoke(this); }
        public void Pause() { playing = false; }
        public void Stop() { playing = false; time = 0; frame = 0; }
    }
}
