// Stand-in for the Unity engine's Debug.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        private static readonly object s_Lock = new object();

        internal static event Action<string, string, LogType> LogReceived;

        public static bool isDebugBuild
        {
            get { return true; }
        }

        private static void Write(LogType type, string message, string stackTrace)
        {
            lock (s_Lock)
            {
                switch (type)
                {
                    case LogType.Warning:
                        Console.Out.WriteLine("Warning: " + message);
                        break;
                    case LogType.Error:
                    case LogType.Assert:
                    case LogType.Exception:
                        Console.Out.WriteLine("Error: " + message);
                        break;
                    default:
                        Console.Out.WriteLine(message);
                        break;
                }
                Console.Out.Flush();
            }
            Action<string, string, LogType> handler = LogReceived;
            if (handler != null)
            {
                handler(message, stackTrace, type);
            }
        }

        private static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }

        public static void Log(object message)
        {
            Write(LogType.Log, Text(message), Environment.StackTrace);
        }

        public static void Log(object message, Object context)
        {
            Write(LogType.Log, Text(message), Environment.StackTrace);
        }

        public static void LogWarning(object message)
        {
            Write(LogType.Warning, Text(message), Environment.StackTrace);
        }

        public static void LogWarning(object message, Object context)
        {
            Write(LogType.Warning, Text(message), Environment.StackTrace);
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, Text(message), Environment.StackTrace);
        }

        public static void LogError(object message, Object context)
        {
            Write(LogType.Error, Text(message), Environment.StackTrace);
        }

        public static void LogException(Exception exception)
        {
            Write(LogType.Exception, exception == null ? "Null" : exception.ToString(), exception == null ? string.Empty : exception.StackTrace ?? string.Empty);
        }

        public static void LogException(Exception exception, Object context)
        {
            LogException(exception);
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest)
        {
        }
    }
}
