// Stand-in for Unity's video module (UnityEngine.Video): no video is played; a prepared player
// reports that it has finished.
namespace UnityEngine.Video
{
    public enum VideoSource { VideoClip, Url }

    public enum VideoAudioOutputMode { AudioSource }

    public class VideoClip : Object { }

    public class VideoPlayer : Behaviour
    {
        public bool playOnAwake = true;
        public VideoSource source;
        public string url;
        public VideoAudioOutputMode audioOutputMode;
        public VideoClip clip;
        public bool isPrepared;
        public bool isPlaying;
        public double time;
        public Texture texture;

        public void EnableAudioTrack(ushort trackIndex, bool enabled) { }
        public void SetTargetAudioSource(ushort trackIndex, AudioSource source) { }
        public void Prepare()
        {
            isPrepared = true;
            texture = new Texture();
        }
        public void Play() { }
    }
}
