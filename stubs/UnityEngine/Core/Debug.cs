// Stand-in for the Unity engine (Debug, Application, LogType): logs printed to the console and raised through Application.logMessageReceived; paths and quit.
using System;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public class UnityException : Exception
    {
        public UnityException()
        {
        }

        public UnityException(string message) : base(message)
        {
        }

        public UnityException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    public interface ILogger
    {
        bool logEnabled { get; set; }

        LogType filterLogType { get; set; }

        void Log(LogType logType, object message);
    }

    public class Logger : ILogger
    {
        public bool logEnabled { get; set; } = true;

        public LogType filterLogType { get; set; } = LogType.Log;

        public void Log(LogType logType, object message)
        {
            Debug.Write(logType, message, null, null);
        }
    }

    public static class Debug
    {
        static readonly object s_Lock = new object();
        static readonly Logger s_Logger = new Logger();

        public static ILogger unityLogger => s_Logger;

        public static bool isDebugBuild => Host.DebugBuild;

        internal static void ResetLogger()
        {
            s_Logger.logEnabled = true;
            s_Logger.filterLogType = LogType.Log;
        }

        internal static void Write(LogType type, object message, Object context, string stackTrace)
        {
            if (!s_Logger.logEnabled || type > s_Logger.filterLogType && type != LogType.Exception)
            {
                return;
            }
            string text = message is Exception e ? e.GetType().Name + ": " + e.Message : message?.ToString() ?? "Null";
            if (stackTrace == null)
            {
                stackTrace = type == LogType.Log ? "" : new System.Diagnostics.StackTrace(2, false).ToString();
            }
            if (Host.LogToConsole)
            {
                lock (s_Lock)
                {
                    string prefix = type == LogType.Log ? "" : type + ": ";
                    Console.Error.WriteLine(prefix + (message is Exception ex ? ex.ToString() : text));
                }
            }
            Application.RaiseLog(text, stackTrace, type);
        }

        public static void Log(object message)
        {
            Write(LogType.Log, message, null, null);
        }

        public static void Log(object message, Object context)
        {
            Write(LogType.Log, message, context, null);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Write(LogType.Log, string.Format(format, args), null, null);
        }

        public static void LogFormat(Object context, string format, params object[] args)
        {
            Write(LogType.Log, string.Format(format, args), context, null);
        }

        public static void LogWarning(object message)
        {
            Write(LogType.Warning, message, null, null);
        }

        public static void LogWarning(object message, Object context)
        {
            Write(LogType.Warning, message, context, null);
        }

        public static void LogWarningFormat(string format, params object[] args)
        {
            Write(LogType.Warning, string.Format(format, args), null, null);
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, message, null, null);
        }

        public static void LogError(object message, Object context)
        {
            Write(LogType.Error, message, context, null);
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            Write(LogType.Error, string.Format(format, args), null, null);
        }

        public static void LogException(Exception exception)
        {
            Write(LogType.Exception, exception, null, exception?.StackTrace ?? "");
        }

        public static void LogException(Exception exception, Object context)
        {
            Write(LogType.Exception, exception, context, exception?.StackTrace ?? "");
        }

        public static void LogAssertion(object message)
        {
            Write(LogType.Assert, message, null, null);
        }

        public static void Assert(bool condition)
        {
            if (!condition)
            {
                Write(LogType.Assert, "Assertion failed", null, null);
            }
        }

        public static void Assert(bool condition, object message)
        {
            if (!condition)
            {
                Write(LogType.Assert, message, null, null);
            }
        }

        public static void Assert(bool condition, object message, Object context)
        {
            if (!condition)
            {
                Write(LogType.Assert, message, context, null);
            }
        }

        public static void Break()
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end)
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f, bool depthTest = true)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f, bool depthTest = true)
        {
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        WebGLPlayer = 17
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static event LogCallback logMessageReceivedThreaded;

        [ThreadStatic]
        static bool t_InCallback;

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            if (t_InCallback)
            {
                return;
            }
            t_InCallback = true;
            try
            {
                logMessageReceivedThreaded?.Invoke(condition, stackTrace, type);
                logMessageReceived?.Invoke(condition, stackTrace, type);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
            }
            finally
            {
                t_InCallback = false;
            }
        }

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("SRD_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Path.GetTempPath(), companyName, productName);
                }
                path = Path.GetFullPath(path).Replace('\\', '/').TrimEnd('/');
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string dataPath => AppContext.BaseDirectory.Replace('\\', '/').TrimEnd('/');

        public static string streamingAssetsPath
        {
            get
            {
                string folder = Path.GetDirectoryName(Assembly.GetEntryAssembly()?.Location ?? "");
                if (string.IsNullOrEmpty(folder))
                {
                    folder = AppContext.BaseDirectory;
                }
                return Path.Combine(folder, "StreamingAssets").Replace('\\', '/');
            }
        }

        public static string temporaryCachePath
        {
            get
            {
                string path = Path.Combine(Path.GetTempPath(), companyName, productName, "Cache").Replace('\\', '/');
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void Quit()
        {
            Host.s_QuitRequested = true;
        }

        public static void Quit(int exitCode)
        {
            Host.s_QuitRequested = true;
        }

        public static bool isPlaying => true;

        public static bool isEditor => false;

        public static bool isFocused => true;

        public static bool isBatchMode => false;

        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

        public static string productName => "SRDPlayer";

        public static string companyName => "SRDPlayer";

        public static string identifier => "com.SRDPlayer.SRDPlayer";

        public static string version => Assembly.GetEntryAssembly()?.GetName().Version?.ToString() ?? "1.0";

        public static string unityVersion => "stand-in";

        public static int targetFrameRate { get; set; } = -1;

        public static bool runInBackground { get; set; } = true;

        public static void OpenURL(string url)
        {
        }
    }
}
