// Stand-in for EasyAntiCheat's Runtime.
using System;

namespace EasyAntiCheat.Client
{
    public static class Runtime
    {
        private const string NotLoadedMessage = "The anti-cheat module is not present on this machine.";

        private static readonly Connection s_connection = new Connection();
        private static bool s_active;

        public static byte[] UserToken { get; set; }

        public static Connection Connection
        {
            get { return s_connection; }
        }

        public static bool IsActive()
        {
            return s_active;
        }

        public static void Initialize(EventHandler<LoadCompletedEventArgs> loadCompleted, EventHandler<LoadProgressEventArgs> loadProgress, EventHandler<StateChangedEventArgs> stateChanged)
        {
            s_active = false;
            s_connection.Status = ConnectionStatus.NotAvailable;
            s_connection.StatusMessage = NotLoadedMessage;
            if (loadProgress != null)
            {
                loadProgress(null, new LoadProgressEventArgs(1f));
            }
            if (loadCompleted != null)
            {
                loadCompleted(null, new LoadCompletedEventArgs(LoadResult.Failed, NotLoadedMessage));
            }
        }

        public static void Release()
        {
            s_active = false;
            UserToken = null;
        }
    }
}
