// Stand-in for the Unity engine's Application.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public sealed class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        private static readonly List<string> s_openedUrls = new List<string>();
        private static readonly string s_root = Path.Combine(Path.GetTempPath(), "UnityEngineStandIn");
        private static LogCallback s_logMessageReceivedThreaded;
        private static bool s_hooked;

        public static string absoluteURL = "";

        public static bool QuitRequested { get; internal set; }

        public static bool isPlaying
        {
            get { return true; }
        }

        public static bool isWebPlayer
        {
            get { return false; }
        }

        public static RuntimePlatform platform
        {
            get
            {
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {
                    return RuntimePlatform.WindowsPlayer;
                }
                if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
                {
                    return RuntimePlatform.OSXPlayer;
                }
                return RuntimePlatform.LinuxPlayer;
            }
        }

        public static string dataPath
        {
            get { return Folder("Data"); }
        }

        public static IList<string> openedUrls
        {
            get { return s_openedUrls.AsReadOnly(); }
        }

        public static event LogCallback logMessageReceivedThreaded
        {
            add
            {
                Hook();
                s_logMessageReceivedThreaded += value;
            }
            remove { s_logMessageReceivedThreaded -= value; }
        }

        public static void OpenURL(string url)
        {
            s_openedUrls.Add(url);
        }

        public static void Quit()
        {
            QuitRequested = true;
        }

        private static string Folder(string name)
        {
            string path = Path.Combine(s_root, name);
            Directory.CreateDirectory(path);
            return path;
        }

        private static void Hook()
        {
            if (s_hooked)
            {
                return;
            }
            s_hooked = true;
            Debug.LogReceived += OnLog;
        }

        private static void OnLog(string condition, string stackTrace, LogType type)
        {
            LogCallback threaded = s_logMessageReceivedThreaded;
            if (threaded != null)
            {
                threaded(condition, stackTrace, type);
            }
        }
    }
}
