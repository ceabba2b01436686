// Stand-in for the Unity engine's StackTraceUtility.
using System;

namespace UnityEngine
{
    public static class StackTraceUtility
    {
        public static string ExtractStackTrace()
        {
            return Environment.StackTrace;
        }
    }
}
