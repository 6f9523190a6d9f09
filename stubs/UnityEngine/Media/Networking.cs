// Stand-in for the Unity engine (UnityEngine.Networking): UnityWebRequest loading local files (file:// URLs and plain paths) into bytes, text, textures and audio clips; there is no network.
using System;
using System.IO;
using System.Text;

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        internal byte[] m_Data;

        public bool isDone { get; internal set; }
        public string error { get; internal set; }
        public byte[] data => m_Data;
        public string text => m_Data != null ? Encoding.UTF8.GetString(m_Data) : null;
        public ulong contentLength => m_Data != null ? (ulong)m_Data.Length : 0;

        internal virtual void Receive(UnityWebRequest request, byte[] bytes)
        {
            m_Data = bytes;
        }

        /// <summary>
        /// Does nothing in this stub, whereas Unity's Dispose frees the handler's native resources.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
        /// <summary>
        /// A null request gives null here, unlike Unity, which throws ArgumentNullException.
        /// </summary>
        public static string GetContent(UnityWebRequest www) => www.downloadHandler?.text;
    }

    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        private readonly bool m_Readable;

        public DownloadHandlerTexture() : this(true)
        {
        }

        public DownloadHandlerTexture(bool readable)
        {
            m_Readable = readable;
        }

        public Texture2D texture { get; private set; }

        internal override void Receive(UnityWebRequest request, byte[] bytes)
        {
            base.Receive(request, bytes);
            Texture2D t = new Texture2D(2, 2);
            if (t.LoadImage(bytes, !m_Readable))
            {
                texture = t;
            }
            else
            {
                error = "Failed to decode texture data";
                request.SetResult(UnityWebRequest.Result.DataProcessingError, error);
            }
        }

        public static Texture2D GetContent(UnityWebRequest www)
        {
            UnityWebRequest.CheckContent(www);
            return (www.downloadHandler as DownloadHandlerTexture)?.texture;
        }
    }

    public sealed class DownloadHandlerAudioClip : DownloadHandler
    {
        private readonly string m_Url;

        public DownloadHandlerAudioClip(string url, AudioType audioType)
        {
            m_Url = url ?? "";
            this.audioType = audioType;
        }

        public AudioType audioType { get; }
        public AudioClip audioClip { get; private set; }

        internal override void Receive(UnityWebRequest request, byte[] bytes)
        {
            base.Receive(request, bytes);
            string file = UnityWebRequest.LocalPathOf(m_Url);
            audioClip = AudioClip.FromFile(Path.GetFileNameWithoutExtension(file), bytes);
        }

        public static AudioClip GetContent(UnityWebRequest www)
        {
            UnityWebRequest.CheckContent(www);
            return (www.downloadHandler as DownloadHandlerAudioClip)?.audioClip;
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }

        internal void Finish()
        {
            SetDone();
        }
    }

    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET";
        public const string kHttpVerbHEAD = "HEAD";

        public enum Result
        {
            InProgress = 0,
            Success = 1,
            ConnectionError = 2,
            ProtocolError = 3,
            DataProcessingError = 4
        }

        private bool m_Sent;

        public UnityWebRequest()
        {
        }

        public UnityWebRequest(string url)
        {
            this.url = url;
        }

        public UnityWebRequest(string url, string method) : this(url)
        {
            this.method = method;
        }

        internal UnityWebRequest(string url, DownloadHandler downloadHandler) : this(url, kHttpVerbGET)
        {
            this.downloadHandler = downloadHandler;
        }

        public string url { get; set; }
        public string method { get; set; } = kHttpVerbGET;
        public DownloadHandler downloadHandler { get; set; }
        public bool disposeDownloadHandlerOnDispose { get; set; } = true;
        public Result result { get; private set; } = Result.InProgress;
        public string error { get; private set; }
        public bool isDone { get; private set; }
        public long responseCode { get; private set; }
        /// <summary>
        /// Only 0 or 1 here, with no values in between, unlike Unity, which reports partial
        /// progress while data arrives.
        /// </summary>
        public float downloadProgress => isDone ? 1f : 0f;
        public ulong downloadedBytes => downloadHandler?.data != null ? (ulong)downloadHandler.data.Length : 0;
        public bool isNetworkError => result == Result.ConnectionError;
        public bool isHttpError => result == Result.ProtocolError;

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, new DownloadHandlerBuffer());

        internal void SetResult(Result r, string message)
        {
            result = r;
            error = message;
            isDone = true;
        }

        internal static string LocalPathOf(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return "";
            }
            if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    return new Uri(url).LocalPath;
                }
                catch (UriFormatException)
                {
                    return url.Substring(5).TrimStart('/');
                }
            }
            return url;
        }

        internal static void CheckContent(UnityWebRequest www)
        {
            if (www == null)
            {
                throw new ArgumentNullException(nameof(www));
            }
            if (!www.isDone)
            {
                throw new InvalidOperationException("Cannot get content from an unfinished UnityWebRequest object");
            }
        }

        /// <summary>
        /// Unlike Unity, the request runs synchronously before this returns, so isDone, result and
        /// the handler's content are already final and the returned operation is already done.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            UnityWebRequestAsyncOperation op = new UnityWebRequestAsyncOperation { webRequest = this };
            if (m_Sent)
            {
                throw new InvalidOperationException("UnityWebRequest has already been sent; cannot begin request");
            }
            m_Sent = true;
            Execute();
            op.Finish();
            return op;
        }

        private void Execute()
        {
            string u = url ?? "";
            // Any http or https address fails with ConnectionError in this stub, whereas Unity
            // performs the network request.
            bool remote = u.StartsWith("http:", StringComparison.OrdinalIgnoreCase) || u.StartsWith("https:", StringComparison.OrdinalIgnoreCase);
            string path = remote ? null : LocalPathOf(u);
            if (remote || string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                SetResult(Result.ConnectionError, "Cannot connect to destination host");
                if (downloadHandler != null)
                {
                    downloadHandler.isDone = true;
                    downloadHandler.error = error;
                }
                return;
            }
            byte[] bytes;
            try
            {
                bytes = method == kHttpVerbHEAD ? new byte[0] : File.ReadAllBytes(path);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                SetResult(Result.ConnectionError, "Cannot connect to destination host");
                return;
            }
            result = Result.Success;
            responseCode = 200;
            isDone = true;
            if (downloadHandler != null)
            {
                downloadHandler.Receive(this, bytes);
                downloadHandler.isDone = true;
            }
        }

        public void Dispose()
        {
            if (disposeDownloadHandlerOnDispose)
            {
                downloadHandler?.Dispose();
            }
        }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) => GetTexture(uri, false);

        public static UnityWebRequest GetTexture(string uri, bool nonReadable) =>
            new UnityWebRequest(uri, new DownloadHandlerTexture(!nonReadable));
    }

    public static class UnityWebRequestMultimedia
    {
        public static UnityWebRequest GetAudioClip(string uri, AudioType audioType) =>
            new UnityWebRequest(uri, new DownloadHandlerAudioClip(uri, audioType));
    }
}
