// Stand-in for Unity's static services: Application (paths from stand-in settings, platform
// WindowsPlayer, Quit asks the player loop to stop, the threaded log event), Debug (raises that
// event, prints nothing), Time, Screen and SystemInfo.
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
    }

    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4,
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        /// <summary>Raised by every Debug.Log*, on the calling thread.</summary>
        public static event LogCallback logMessageReceivedThreaded;

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.WindowsPlayer; }
        }

        /// <summary>Absolute path of the folder named by setting MYOPIA_DATA (default ./AppData-run), created if missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Path.GetFullPath(StandInSettings.Get("MYOPIA_DATA", "./AppData-run"));
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string streamingAssetsPath
        {
            get
            {
                return StandInSettings.Get("MYOPIA_STREAMING_ASSETS",
                    Path.Combine(AppContext.BaseDirectory, "StreamingAssets"));
            }
        }

        /// <summary>The program's folder, without a trailing separator as in Unity.</summary>
        public static string dataPath
        {
            get { return AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar); }
        }

        public static bool runInBackground { get; set; }

        public static int targetFrameRate { get; set; } = -1;

        public static void Quit()
        {
            PlayerLoop.QuitRequested = true;
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            logMessageReceivedThreaded?.Invoke(condition, stackTrace, type);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Application.RaiseLog(ToText(message), "", LogType.Log);
        }

        public static void LogWarning(object message)
        {
            Application.RaiseLog(ToText(message), "", LogType.Warning);
        }

        public static void LogError(object message)
        {
            Application.RaiseLog(ToText(message), new StackTrace(1, true).ToString(), LogType.Error);
        }

        // Used for exceptions thrown by messages, coroutines and tweens, as Unity logs them.
        public static void LogException(Exception exception)
        {
            Application.RaiseLog(exception.GetType().FullName + ": " + exception.Message, exception.StackTrace ?? "",
                LogType.Exception);
        }

        private static string ToText(object message)
        {
            return message == null ? "Null" : message.ToString();
        }
    }

    public static class Time
    {
        private static readonly Stopwatch s_Clock = Stopwatch.StartNew();
        private static double s_Last;

        public static float deltaTime { get; private set; }

        // Game time: the sum of deltaTime, as WaitForSeconds uses.
        internal static float time { get; private set; }

        internal static int frameCount { get; private set; }

        /// <summary>Real time since the last frame, at most 0.333 s (Unity's maximumDeltaTime).</summary>
        internal static void NextFrame()
        {
            double now = s_Clock.Elapsed.TotalSeconds;
            deltaTime = (float)Math.Min(now - s_Last, 0.3333333);
            s_Last = now;
            time += deltaTime;
            frameCount++;
        }
    }

    public static class Screen
    {
        public static int width
        {
            get { return 1920; }
        }

        public static int height
        {
            get { return 1200; }
        }

        public static int sleepTimeout { get; set; }
    }

    public static class SystemInfo
    {
        public static string deviceModel
        {
            get { return "Stand-in tablet"; }
        }

        public static string operatingSystem
        {
            get { return RuntimeInformation.OSDescription; }
        }
    }
}
