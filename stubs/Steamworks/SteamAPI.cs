// Stand-in for Steamworks' SteamAPI.
using System;
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamAPI
    {
        private static readonly Queue<Action> s_pending = new Queue<Action>();

        public static bool IsInitialized { get; private set; }

        public static bool Init()
        {
            IsInitialized = false;
            return IsInitialized;
        }

        public static void Shutdown()
        {
            IsInitialized = false;
            s_pending.Clear();
        }

        public static void RunCallbacks()
        {
            if (!IsInitialized)
            {
                return;
            }
            while (s_pending.Count > 0)
            {
                s_pending.Dequeue()();
            }
        }

        internal static void Post<T>(T result)
        {
            if (IsInitialized)
            {
                s_pending.Enqueue(() => Callback<T>.Dispatch(result));
            }
        }

        internal static void TestIfInitialized()
        {
            if (!IsInitialized)
            {
                throw new InvalidOperationException("Steamworks is not initialized.");
            }
        }
    }
}
