// Stand-in for the Unity engine (UnityEngine.Video): VideoPlayer and VideoClip keep their settings and play state; no video is decoded.
using System.IO;

namespace UnityEngine.Video
{
    public enum VideoSource
    {
        VideoClip = 0,
        Url = 1
    }

    public enum VideoRenderMode
    {
        CameraFarPlane = 0,
        CameraNearPlane = 1,
        RenderTexture = 2,
        MaterialOverride = 3,
        APIOnly = 4
    }

    public sealed class VideoClip : Object
    {
        public string originalPath { get; internal set; } = "";
        public double length { get; internal set; }
        public ulong frameCount { get; internal set; }
    }

    public sealed class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        public delegate void ErrorEventHandler(VideoPlayer source, string message);

        private string m_Url = "";
        private VideoClip m_Clip;

        public event EventHandler prepareCompleted;
        public event EventHandler loopPointReached;
        public event ErrorEventHandler errorReceived;

        public VideoSource source { get; set; } = VideoSource.VideoClip;
        public VideoRenderMode renderMode { get; set; } = VideoRenderMode.CameraFarPlane;
        public RenderTexture targetTexture { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isLooping { get; set; }
        public float playbackSpeed { get; set; } = 1f;
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }
        public bool isPrepared { get; private set; }
        public double time { get; set; }
        public long frame { get; set; } = -1;
        public ulong frameCount => m_Clip != null ? m_Clip.frameCount : 0;
        public double length => m_Clip != null ? m_Clip.length : 0.0;
        public Texture texture => targetTexture;

        public string url
        {
            get => m_Url;
            set
            {
                m_Url = value ?? "";
                source = VideoSource.Url;
                isPrepared = false;
            }
        }

        public VideoClip clip
        {
            get => m_Clip;
            set
            {
                m_Clip = value;
                source = VideoSource.VideoClip;
                isPrepared = false;
            }
        }

        private string LocalPath
        {
            get
            {
                if (m_Url.StartsWith("file://", System.StringComparison.OrdinalIgnoreCase))
                {
                    return new System.Uri(m_Url).LocalPath;
                }
                return m_Url;
            }
        }

        /// <summary>
        /// Runs synchronously here, raising prepareCompleted or errorReceived before it returns,
        /// whereas Unity prepares in the background and raises these events later.
        /// </summary>
        public void Prepare()
        {
            if (isPrepared)
            {
                return;
            }
            bool ok = source == VideoSource.VideoClip ? m_Clip != null : m_Url.Length > 0 && File.Exists(LocalPath);
            if (!ok)
            {
                errorReceived?.Invoke(this, "Can't play movie [" + (source == VideoSource.Url ? m_Url : "") + "]");
                return;
            }
            isPrepared = true;
            prepareCompleted?.Invoke(this);
        }

        public void Play()
        {
            Prepare();
            if (!isPrepared)
            {
                return;
            }
            // Only flags change: time and frame never advance and loopPointReached is never raised
            // in this stub, unlike Unity, which plays the video and raises that event at its end.
            isPlaying = true;
            isPaused = false;
        }

        public void Pause()
        {
            if (isPlaying)
            {
                isPlaying = false;
                isPaused = true;
            }
        }

        public void Stop()
        {
            isPlaying = false;
            isPaused = false;
            isPrepared = false;
            time = 0.0;
            frame = -1;
        }
    }
}
