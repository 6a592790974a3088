// Stand-in for UnityEngine.Video, a device: the host gives the media's frameCount and frameRate; no file is decoded.
namespace UnityEngine.Video
{
    public enum VideoSource { Url }

    /// <summary>
    /// Prepare is done a frame later; playing advances time on real frame time and stops at the end, or
    /// when the object goes inactive.
    /// </summary>
    public class VideoPlayer : Behaviour
    {
        public VideoSource source;
        public string url;
        public ulong frameCount;
        public float frameRate;
        public double time;

        private int prepareFrame = -1;

        public bool isPlaying { get; private set; }
        public bool isPaused => !isPlaying;
        public bool isPrepared { get; private set; }
        public Texture texture { get; private set; }
        public double length => frameRate > 0 ? frameCount / frameRate : 0;

        public long frame
        {
            get => (long)(time * frameRate);
            set => time = value / (double)frameRate;
        }

        public void Prepare()
        {
            if (!isPrepared && prepareFrame < 0) prepareFrame = Time.frameCount;
        }

        public void Play()
        {
            Prepare();
            isPlaying = true;
        }

        public void Pause() => isPlaying = false;

        public void Stop()
        {
            isPlaying = isPrepared = false;
            prepareFrame = -1;
            time = 0;
            texture = null;
        }

        private void OnDisable() => Stop();

        private void Update()
        {
            if (prepareFrame >= 0 && Time.frameCount > prepareFrame)
            {
                isPrepared = true;
                prepareFrame = -1;
                texture = new Texture { name = url };
            }
            if (!isPlaying || !isPrepared) return;
            time += Time.unscaledDeltaTime;
            if (time < length) return;
            time = length;
            isPlaying = false;
        }
    }
}
